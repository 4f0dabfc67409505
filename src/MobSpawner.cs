/*
 * Spawns three enemies one after another after a delay. Each starts far above the scene, turned
 * 180 degrees, and Enter slides it to its spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{

    public class MobSpawner : MonoBehaviour
    {
        public GameObject[] mobs;
        public float delay;

        void Start()
        {
            StartCoroutine(Spawn());
        }

        private IEnumerator Spawn()
        {
            yield return new WaitForSeconds(delay);
            yield return 0;
            // Spawned at y 100, rotated to face down, then sent to (0, 5), (3, 5) and (-3, 5) half
            // a second apart; mobs needs at least three entries.
            var temp = Instantiate(mobs[0], new Vector3(0, 100, 0), Quaternion.AngleAxis(180, Vector3.forward)).GetComponent<Enemy>();
            temp.Enter(0, 5);
            yield return new WaitForSeconds(0.5f);
            temp = Instantiate(mobs[1], new Vector3(0, 100, 0), Quaternion.AngleAxis(180, Vector3.forward)).GetComponent<Enemy>();
            temp.Enter(3, 5);
            yield return new WaitForSeconds(0.5f);
            temp = Instantiate(mobs[2], new Vector3(0, 100, 0), Quaternion.AngleAxis(180, Vector3.forward)).GetComponent<Enemy>();
            temp.Enter(-3, 5);
        }
    }
}
