/*
 * Inspector-editable record of which enemy prefab to spawn, where, how many and after what delay.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    [System.Serializable]
    public class EnemySpawnInfo
    {
        public GameObject prefab;
        [HideInInspector]
        public Enemy enemy;
        public Vector2 location;
        public int count;
        public float delay;
        public bool relateToSite = true;
    }
}
