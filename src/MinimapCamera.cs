/*
 * Publishes the minimap Camera through a static field in Awake, where MinimapCanva reads it in
 * Start.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class MinimapCamera : MonoBehaviour
    {
        public static Camera current;


        void Awake()
        {
            current = GetComponent<Camera>();
        }

    }
}
