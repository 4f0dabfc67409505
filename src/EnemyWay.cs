/*
 * Tracks 512 slot flags in a static array, and Init marks them all free.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class EnemyWay
    {
        private static bool[] isEmpty = new bool[512];

        public static void Init(){
            for (int i = 0; i < isEmpty.Length; i++)
            {
                isEmpty[i] = true;
            }
        }

        /// <summary>
        /// Walks upward from i to the first free slot, marks it taken and returns its index plus
        /// two. With slots 3 and 4 taken, Take(3) claims 5 and returns 7.
        /// </summary>
        public static int Take(int i){
            if(!isEmpty[i]){
                return Take(i+1);
            }
            isEmpty[i] = false;
            return i+2;
        }

        public static void Release(int i){
            isEmpty[i] = true;
        }

        /// <summary>
        /// Frees only indexes 0 to 6.
        /// </summary>
        public static void ReleaseAll(){
            for (int i = 0; i < 7; i++)
            {
                isEmpty[i] = true;
            }
        }

    }
}
