/*
 * A combat site whose goal is to destroy the core object rather than to clear enemies. The first
 * player contact disables warping and starts Spawn, which sends the full roster in waves while the
 * core exists. Update finishes the site once the core is gone: it zeroes the hp of every active
 * enemy, re-enables warping, drops the reward box and removes the site. Unlike the base class,
 * there is no relic roll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class CoreSite : CombatSite
    {
        public GameObject core;
        public float time;
        public int limit;
        private int waves = 0;

        protected override void Update()
        {
            if(finished){
                return;
            }
            // Unity's bool conversion is false once the core GameObject has been destroyed.
            if(!core){
                finished = true;
                foreach(var e in EnemyManager.GetEnemies()){
                    e.hp = 0;
                }
                player.OnEnableWarp();
                Box spawnedBox = Instantiate(box,player.transform.position + Vector3.down * 2,Quaternion.identity).GetComponent<Box>();
                spawnedBox.money = Mathf.FloorToInt(Random.Range(minMoney,maxMoney));
                if(Random.Range(0,100) < itemPossibility*100){
                    spawnedBox.SetItem(Item.GetItem(item,player));
                }
                MapManager.current.RemoveSite(this);
            }
        }

        protected override void OnTriggerEnter2D(Collider2D other)
        {
            if(finished){
                return;
            }
            if(other.gameObject.layer == LayerMask.NameToLayer("Player") && !enemySpawned){
                player.OnDisableWarp();
                enemySpawned = true;
                StartCoroutine(Spawn());
            }
        }

        IEnumerator Spawn() {
            while (core){
                yield return new WaitForSeconds(1);
                // A wave is sent only while fewer than 30 enemies are active; otherwise the loop
                // rechecks every second. After a wave it also waits time seconds.
                if(EnemyManager.GetEnemies().Count < 30) {
                    waves += 1;
                    foreach (var enemy in enemies){
                        for (int i = 0; i < enemy.count; i++){
                            var spawned = Instantiate(enemy.prefab, transform.position + (Vector3)GetRandomPos(), Quaternion.identity).GetComponent<Enemy>();
                            if(enemy.relateToSite){
                                spawned.Enter((Vector2)transform.position + enemy.location + Vector2.right * i * 1.5f, enemy.delay);
                            } else {
                                spawned.Enter(enemy.location + Vector2.right * i * 1.5f, enemy.delay);
                            }
                        }
                    }
                    yield return new WaitForSeconds(time);
                }
            }
        }

        /// <summary>
        /// Number of waves sent so far.
        /// </summary>
        public int GetWaves(){
            return waves;
        }

    }
}
