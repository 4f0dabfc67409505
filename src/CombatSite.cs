/*
 * A map site that spawns a fixed enemy roster the first time the player touches its trigger, and
 * rewards the player once all those enemies are gone. OnTriggerEnter2D disables warping and spawns
 * every entry. Update then waits for EnemyManager to report no enemies, re-enables warping, may
 * add a relic site, drops a money box with an optional item and removes the site. The finished
 * flag stops both methods afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class CombatSite : Site
    {

        public List<EnemySpawnInfo> enemies;
        public float relicPossibility;
        public GameObject box;
        public float minMoney;
        public float maxMoney;
        public ItemType item;
        public float itemPossibility;
        

        /// <summary>
        /// Guards against spawning twice and against finishing before anything was spawned.
        /// </summary>
        protected bool enemySpawned = false;

        protected override void Start()
        {
            base.Start();
            type = SiteType.Combat;
        }

        protected virtual void Update()
        {
            if(finished){
                return;
            }
            if(EnemyManager.isCleared() && enemySpawned){
                finished = true;
                player.OnEnableWarp();
                // Integer Random.Range excludes 100, so relicPossibility 0.3 passes on 30 of the
                // 100 values, a 30% chance.
                if (Random.Range(0, 100) < relicPossibility * 100){
                    MapManager.current.SpawnRelicSite();
                }
                Box spawnedBox = Instantiate(box, player.transform.position + Vector3.down * 2, Quaternion.identity).GetComponent<Box>();
                spawnedBox.money = Mathf.FloorToInt(Random.Range(minMoney, maxMoney));
                if(Random.Range(0,100) < itemPossibility*100){
                    spawnedBox.SetItem(Item.GetItem(item,player));
                }
                MapManager.current.RemoveSite(this);
            }
        }

        protected virtual void OnTriggerEnter2D(Collider2D other)
        {
            if(finished){
                return;
            }
            if(other.gameObject.layer == LayerMask.NameToLayer("Player") && !enemySpawned){
                player.OnDisableWarp();
                foreach (var enemy in enemies){
                    for (int i = 0; i < enemy.count; i++){
                        var spawned = Instantiate(enemy.prefab, transform.position + (Vector3)GetRandomPos(), Quaternion.identity).GetComponent<Enemy>();
                        if(enemy.relateToSite){
                            // Each copy sits 1.5 units right of the last, so count 3 gives x
                            // offsets 0, 1.5 and 3 from location. Location is relative to the site
                            // only when relateToSite is set.
                            spawned.Enter((Vector2)transform.position + enemy.location + Vector2.right * i * 1.5f, enemy.delay);
                        } else {
                            spawned.Enter(enemy.location + Vector2.right * i * 1.5f, enemy.delay);
                        }
                    }
                }
                enemySpawned = true;
            }
        }

        protected Vector2 GetRandomPos(){
            // Integer Range(0, 2) yields 0 or 1, and Range(-1, 1) yields -1 or 0. Spawns therefore
            // start at x -100 or 0 and y 100 or -100 from the anchor.
            switch (Mathf.FloorToInt(Random.Range(0,2))){
                case (0):
                    return new Vector2(100*(Random.Range(-1,1)),100);
                case (1):
                    return new Vector2(100*(Random.Range(-1,1)),-100);
                default:
                    return new Vector2(0,0);
            }
        }
    }
}
