/*
 * Makes a JoyStick reachable through a static field that is set when the object awakes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class MoveStick : JoyStick
    {
        public static MoveStick current;

        protected override void Awake()
        {
            current = this;
        }
    }
}
