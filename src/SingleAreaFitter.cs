/*
 * Sets rtf's sizeDelta to zero in Awake so its size equals the area between its anchors.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    internal class SingleAreaFitter : MonoBehaviour
    {
        public RectTransform rtf;

        void Awake()
        {
            rtf.sizeDelta = Vector2.zero;
        }
    }
}
