/*
 * Adds amount to the player's hp once, on the first frame EnemyManager reports all enemies
 * cleared, then disables itself. hp is written directly, not through SetHp.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class SetHpWhen : MonoBehaviour
    {
        public float amount;
        bool flag = false;

        // Update is called once per frame
        void Update()
        {
            if (EnemyManager.isCleared() && !flag)
            {
                flag = true;
                Player.current.hp += amount;
                enabled = false;
            }
        }
    }
}
