using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    /// <summary>
    /// Base of the game's buttons: isClicked is true while the pointer is down, and a drag over the
    /// button plays the press and release clips on ani.
    /// </summary>
    public class HButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler
    {
        public Animation ani;

        [HideInInspector]
        public bool isClicked;

        protected AudioSource source;

        protected virtual void Start()
        {
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            isClicked = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isClicked = false;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            ani.Play("Btn_BeginDrag");
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            ani.Play("Btn_EndDrag");
        }
    }
}
