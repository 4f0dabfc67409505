/*
 * Publishes this object's transform as a static reference in Awake, so the last instance to wake
 * wins.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class TurretParent : MonoBehaviour
    {
        public static Transform current;

        private void Awake()
        {
            current = transform;
        }
    }
}
