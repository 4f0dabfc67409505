/*
 * Points a minimap arrow from the player toward a chosen target by turning it about the z axis
 * each frame. SetTarget shows the arrow and sets the target, and Update hides the arrow once the
 * target is gone.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class MinimapArrow : MonoBehaviour
    {
        public static MinimapArrow current;
        private Transform player, target;

        void Awake()
        {
            current = this;
        }

        void Start()
        {
            // Reads Player.current in Start, so the player must have set it by then.
            player = Player.current.transform;
        }

        void Update()
        {
            // The implicit bool test also catches a target whose GameObject was destroyed.
            if (target != null && target)
            {
                transform.rotation = Quaternion.Euler(0, 0, Vector2.SignedAngle(Vector2.up, target.position - player.position));
            }
            else
            {
                // Once inactive, Update stops running until SetTarget activates the object again.
                gameObject.SetActive(false);
            }
        }

        public static void SetTarget(Transform t)
        {
            // Only objects tagged "Shootable" can become targets; others leave the arrow as it is.
            if (!t.CompareTag("Shootable"))
            {
                return;
            }
            current.gameObject.SetActive(true);
            current.target = t;
        }
    }
}
