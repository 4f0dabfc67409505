/*
 * Once the player can move and all enemies are cleared, moves obj a single time. It goes to
 * location in relatedTo's local space, to location offset from relatedTo's position, or to
 * location in world space.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class MoveWAD : MonoBehaviour
    {
        public GameObject obj;
        public Transform relatedTo;
        public Vector3 location;
        public bool useSelfSpace = false;

        bool flag = false;

        private void Update()
        {
            if (!Player.current.moveable)
                return;
            if (EnemyManager.isCleared() && !flag)
            {
                flag = true;
                // Example: relatedTo at (10,0,0) and location (0,5,0) with useSelfSpace false give
                // (10,5,0); with it true, relatedTo's rotation and scale also apply.
                if (relatedTo != null)
                    obj.transform.position = useSelfSpace ? relatedTo.TransformPoint(location)
                        : relatedTo.position + location;
                else obj.transform.position = location;
            }
        }
    }
}
