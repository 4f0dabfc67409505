/*
 * Shared on-screen button for whichever interactive structure the player is in range of.
 * Structures call Show and SetStructure on entering, and Hide and SetStructure(null) on leaving. A
 * click forwards to the registered structure's OnInteract. isShowing gates clicks and drags and
 * keeps a second Show or Hide call from restarting its clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class InteractionButton : HButton
    {
        public Image img;
        public static InteractionButton current;
        InteractiveStructure structure;
        bool isShowing;

        void Awake()
        {
            // Set in Awake so that structures reading current in their Start already find it.
            current = this;
        }

        protected override void Start()
        {
            base.Start();
            img.gameObject.SetActive(false);
        }

        public void Show()
        {
            if (isShowing) return;
            isShowing = true;
            ani.Stop();
            ani.Play("InteractionBtn_Show");
            // The icon is hidden in Start and only turned on here.
            img.gameObject.SetActive(true);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            if (!isShowing) return;
            isShowing = false;
            ani.Stop();
            ani.Play("InteractionBtn_Hide");
        }

        IEnumerator _Hide()
        {
            yield return new WaitForSeconds(ani["InteractionBtn_Hide"].length);
            gameObject.SetActive(false);
            img.gameObject.SetActive(false);
        }

        public void SetStructure(InteractiveStructure structure)
        {
            this.structure = structure;
            if (!structure) return;
            // overrideSprite takes precedence over the sprite each structure assigns in its own
            // Start, so the icon follows the most recently registered structure.
            img.overrideSprite = structure?.img;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            if (isShowing)
                structure.OnInteract();
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (isShowing)
                base.OnBeginDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (isShowing)
                base.OnEndDrag(eventData);
        }
    }
}
