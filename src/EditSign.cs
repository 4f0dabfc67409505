/*
 * Stores its GameObject in a static field on Awake, then hides it on Start, so it stays reachable
 * while inactive.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class EditSign : MonoBehaviour
    {
        public static GameObject current;

        private void Awake()
        {
            current = this.gameObject;
        }

        private void Start()
        {
            this.gameObject.SetActive(false);
        }
    }
}
