/*
 * While the player can move, keeps obj active exactly when all enemies are cleared; otherwise it
 * leaves obj as it was.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class ShowWhenAllDestroyed : MonoBehaviour
    {
        public GameObject obj;

        private void Update()
        {
            if (!Player.current.moveable)
                return;
            obj.SetActive(EnemyManager.isCleared());
        }
    }
}
