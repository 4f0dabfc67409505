/*
 * Toggle button that opens and closes the warp list and shows its state with one of two sprites.
 * Clicks flip flag and pass it to WarpList.SwitchState, and Update shows chosenImg while flag is
 * set. Show and Hide turn the button on and off and play fade animations. Hide also closes the
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class WarpButton : HButton
    {
        public static WarpButton current;
        public Sprite normalImg, chosenImg;
        /// <summary>
        /// Cleared by Hide and set again by Show; while false, clicks are ignored.
        /// </summary>
        private bool canUse = true;

        private WarpList list;
        private Player player;
        private Image image;

        /// <summary>
        /// True while the warp list is meant to be open.
        /// </summary>
        private bool flag;


        void Awake()
        {
            current = this;
        }

        protected override void Start()
        {
            base.Start();
            flag = false;
            list = WarpList.current;
            player = Player.current;
            image = GetComponent<Image>();
        }

        void Update()
        {
            if (flag)
            {
                // Set every frame, so any change to flag shows up in the next frame.
                image.overrideSprite = chosenImg;
            }
            else
            {
                image.overrideSprite = normalImg;
            }
        }

        public override void OnPointerClick(PointerEventData eventData)
        {

            if (!canUse) return;

            // The base click runs before the pause check, but the list does not toggle while
            // PauseManager.GetState() is true.
            base.OnPointerClick(eventData);
            if (PauseManager.GetState()) return;

            flag = !flag;
            list.SwitchState(flag);

        }

        public void Show()
        {
            // Resets flag so the button always comes back in its closed state.
            flag = false;
            canUse = true;
            StartCoroutine(_Show());
        }

        public void Hide()
        {
            canUse = false;
            flag = false;
            // Closes the list too, so it cannot stay open while the button is unusable.
            list.SwitchState(false);
            StartCoroutine(_Hide());
        }

        IEnumerator _Show()
        {
            gameObject.SetActive(true);
            ani.Play("WarpBtn_FadeIn");
            yield return new WaitForSeconds(ani["WarpBtn_FadeIn"].length);
        }

        IEnumerator _Hide()
        {
            ani.Play("WarpBtn_FadeOut");
            yield return new WaitForSeconds(ani["WarpBtn_FadeOut"].length);
            gameObject.SetActive(true);
        }

    }
}
