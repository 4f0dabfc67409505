/*
 * Item frame that also reacts to pointer input: it plays a press clip on pointer down and a
 * release clip on pointer up, and OnPointerClick is an empty hook for subclasses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class ItemButton : ItemFrame, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public Animation ani;

        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            ani.Play("Btn_BeginDrag");
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            ani.Play("Btn_EndDrag");
        }
    }
}
