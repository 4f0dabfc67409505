/*
 * Flies the player to the site held by pad when clicked. The click locks movement, closes the warp
 * list, turns warping off and starts _Warp. _Warp turns the player to face the site, then eases it
 * there in a fast far phase and a slower near phase. At the end it restores movement and
 * collision, and it turns warping back on unless the site is a combat site.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class WarpToButton : HButton
    {
        public WarpPad pad;
        public AudioClip wrapClip;
        private Player player;

        protected override void Start()
        {
            base.Start();
            player = Player.current;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            // The base click runs before the pause check, so a paused game never starts a warp.
            if (PauseManager.GetState()) return;

            if (pad.GetSite() != null)
            {
                player.moveable = false;
                WarpList.current.SwitchState(false);
                player.OnDisableWarp();
                StartCoroutine(_Warp());
            }

        }

        IEnumerator _Warp()
        {
            Transform siteT = pad.GetSite().transform;
            Site site = pad.GetSite();
            float angle;

            // Difference between the player's heading (0 to 360) and the bearing to the site (-180
            // to 180), made positive and reduced below 360.
            angle = GetAngle(Mathf.Abs(player.transform.eulerAngles.z - Vector2.SignedAngle(Vector2.up, siteT.position - player.transform.position)));

            source = GetComponent<AudioSource>();
            source.clip = wrapClip;
            source.Play();
            // Collision stays off for the whole flight and comes back on arrival.
            player.GetComponent<Collider2D>().enabled = false;


            // Stops within 1 degree on either side: heading 358 with bearing -1 gives 359 and ends
            // the loop, while 350 with -5 gives 355 and keeps turning.
            while (angle > 1 && angle < 359)
            {
                yield return 0;
                player.RotateTo(Vector2.SignedAngle(Vector2.up, siteT.position - player.transform.position));
                angle = GetAngle(Mathf.Abs(player.transform.eulerAngles.z - Vector2.SignedAngle(Vector2.up, siteT.position - player.transform.position)));
            }

            // Far phase: covers 5% of the gap each frame, so 1000 units becomes 950, until the gap
            // is 100 or less.
            while (Vector2.Distance(player.transform.position, siteT.position) > 100)
            {
                yield return 0;
                player.transform.position = Vector3.Lerp(player.transform.position, siteT.position, 0.05f);
            }

            // Near phase: covers 10% per frame until within 2 units, so the ship slows as it
            // arrives.
            while (Vector2.Distance(player.transform.position, siteT.position) <= 100 && Vector2.Distance(player.transform.position, siteT.position) > 2)
            {
                yield return 0;
                player.transform.position = Vector3.Lerp(player.transform.position, siteT.position, 0.1f);
            }


            player.moveable = true;
            player.GetComponent<Collider2D>().enabled = true;
            // Combat sites leave warping off after arrival.
            if (site.type != SiteType.Combat)
            {
                player.OnEnableWarp();
            }


        }

        float GetAngle(float z)
        {
            // Takes off 360 until the value is at most 360: 538.5 becomes 178.5.
            if (z > 360)
            {
                return GetAngle(z - 360);
            }
            else if (z < -360)
            {
                return GetAngle(z + 360);
            }
            else
            {
                return z;
            }
        }
    }
}
