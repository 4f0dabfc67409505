/*
 * A combat site that sends ever larger waves around the player with no end. Each player contact
 * restarts _Spawn. _Spawn waits until no enemies are active, increments waves, pays waves times 10
 * money and then spawns the next wave.
 */
using System.Collections;
using System.Collections.Generic;
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class InfiniteSite : CombatSite {

        public int waves;
        
        protected override void Start(){
            base.Start();
            // With fewer than nine roster entries it only logs a message, and setup carries on.
            if(enemies.Count < 9){
                Debug.Log("忘了加敌人了qnq!!!");
                return;
            }
        }

        protected override void OnTriggerEnter2D(Collider2D other)
        {
            if(!other.CompareTag("Player")){
                return;
            }
            // A re-entry restarts the one spawn loop instead of adding another.
            StopAllCoroutines();
            StartCoroutine(_Spawn());
        }

        IEnumerator _Spawn(){
            while (true){
                yield return 0;
                while (EnemyManager.current.activeEnemys.Count > 0)
                {
                    yield return new WaitForSeconds(1);
                }
                waves += 1;
                Global.money += waves * 10;
                // Three enemies per wave, capped at 50: wave 4 spawns 12, and wave 17 would need
                // 51 but spawns 50.
                for (int i = 0; i < (waves * 3 > 50 ? 50 : waves * 3); i++)
                {
                    // The integer range excludes Count - 1, so the last roster entry appears only
                    // as the extra enemy every fifth wave.
                    var index = Random.Range(0,enemies.Count - 1);
                    var enemy = enemies[index];
                    var spawned = Instantiate(enemy.prefab,player.transform.position + (Vector3)GetRandomPos(),Quaternion.identity).GetComponent<Enemy>();
                    spawned.Enter((Vector2)enemy.location + (Vector2)player.transform.position);
                }
                if(waves % 5 == 0){
                    var enemy = enemies[enemies.Count - 1];
                    var spawned = Instantiate(enemy.prefab,player.transform.position + (Vector3)GetRandomPos(),Quaternion.identity).GetComponent<Enemy>();
                    spawned.Enter((Vector2)enemy.location + (Vector2)player.transform.position);
                }
            }
        }

    }
}
