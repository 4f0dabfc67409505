/*
 * An HButton whose instance is reachable through a static field set in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class ShootButton : HButton
    {

        public static ShootButton current;

        void Awake()
        {
            current = this;
        }


    }
}
