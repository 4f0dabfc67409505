/*
 * Keeps the scene's list of active enemies behind a static current instance set in Awake. The
 * static isCleared and GetEnemies rely on that Awake having run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class EnemyManager : MonoBehaviour
    {
        public static EnemyManager current;
        public List<Enemy> activeEnemys = new List<Enemy>();

        void Awake()
        {
            current = this;
        }

        public void Add(Enemy enemy){
            activeEnemys.Add(enemy);
        }

        public void Remove(Enemy enemy){
            activeEnemys.Remove(enemy);
        }

        public static bool isCleared(){
            return current.activeEnemys.Count == 0;
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public static List<Enemy> GetEnemies(){
            return current.activeEnemys;
        }

    }
}
