/*
 * Makes the camera follow the player. A coroutine started in Start sets the camera to the player's
 * position plus the location offset each frame, but only while the player's cameraTrack is on.
 * This lets the entry and gate sequences hold the camera still.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class PlayerCamera : MonoBehaviour
    {
        public static PlayerCamera current;

        public Vector3 location;

        private Player target;

        private float shakeSize;

        void Awake()
        {
            current = this;
        }

        protected virtual void Start()
        {
            target = Player.current;
            StartCoroutine(Move());
        }

        IEnumerator Move()
        {
            while (true)
            {
                yield return 0;

                if (target != null && target.cameraTrack)
                {
                    if (target != null)
                        transform.position = target.transform.position + location;
                }

            }
        }
    }

}
