/*
 * Shows and hides the list of warp destinations and fills it with WarpPad entries. SwitchState
 * acts only when the requested state differs from currentState and then plays the matching
 * animation. CreateWarpPad adds one pad per Site under container, and ClearWarpPad removes them
 * all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class WarpList : MonoBehaviour
    {
        public static WarpList current;
        public RectTransform container;
        public GameObject warpPad;
        private Player player;

        private Animation ani;
        private bool currentState;


        void Awake()
        {
            current = this;
        }

        void Start()
        {
            player = Player.current;
            ani = GetComponent<Animation>();
            // Treats the list as open only when it starts at full x scale.
            currentState = transform.localScale.x == 1;
        }

        public void SwitchState(bool to)
        {
            // A request for the current state does nothing, so repeated calls do not restart an
            // animation.
            if (to && !currentState)
            {
                currentState = to;
                StartCoroutine(_Show());
            }
            else if (!to && currentState)
            {
                currentState = to;
                StartCoroutine(_Hide());
            }
        }

        IEnumerator _Show()
        {
            gameObject.SetActive(true);
            ani.Play("WarpList_Show");
            yield return new WaitForSeconds(ani["WarpList_Show"].length);
        }

        IEnumerator _Hide()
        {
            ani.Play("WarpList_Hide");
            yield return new WaitForSeconds(ani["WarpList_Hide"].length);
            gameObject.SetActive(true);
        }

        public void CreateWarpPad(Site site)
        {
            // warpPad must be a prefab with a WarpPad component; the copy is parented to
            // container.
            WarpPad pad = Instantiate(warpPad, container).GetComponent<WarpPad>();
            pad.SetSite(site);
        }

        public void ClearWarpPad()
        {

            // container == null also catches a destroyed container.
            if (container == null || container.childCount == 0) return;

            // Destroy takes effect at the end of the frame, so childCount stays the same during
            // the loop and every child is removed.
            for (int i = 0; i < container.childCount; i++)
            {
                Destroy(container.GetChild(i).gameObject);
            }
        }

    }
}
