/*
 * Builds and tracks the sites of a map and keeps the warp pad list in step with them. Start places
 * combatSiteCount random combat sites, spaced by minDis, and creates one warp pad per site. When
 * the last combat site is removed, it adds either a single core site, if hasCore is set, or a star
 * gate leading to nextScene. RemoveSite and both AddSite overloads refresh the pads after changing
 * sites.
 */
using System.Collections.Generic;
using Welnolor.Stars;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welnolor.Stars
{
    public class MapManager : MonoBehaviour
    {
        public static MapManager current;
        [HideInInspector]
        public List<Site> sites = new List<Site>();
        public GameObject starGateSite;
        public string nextScene;

        public bool hasCore;
        public GameObject coreSite;

        public GameObject[] combatSites;
        public int combatSiteCount;
        public GameObject[] relicSites;
        public GameObject[] shopSites;

        public Vector2 size;
        public float minDis;

        void Awake()
        {
            current = this;
            list = WarpList.current;
        }

        void Start()
        {
            list = WarpList.current;
            for (int i = 0; i < combatSiteCount; i++){
                SpawnCombatSite();
            }
            RefreshSites();
        }

        public void SpawnCombatSite(){
            var site = Instantiate(combatSites[Random.Range(0,combatSites.Length)],GetProperLocation(), Quaternion.identity).GetComponent<Site>();
            sites.Add(site);
        }

        public List<CombatSite> GetCombatSites(){
            List<CombatSite> list = new List<CombatSite>();
            foreach (var item in sites)
            {
                if(item is CombatSite site_){
                    list.Add(site_);
                }
            }
            return list;
        }

        public void SpawnRelicSite(){
            var site = Instantiate(relicSites[Random.Range(0,relicSites.Length)],GetProperLocation(), Quaternion.identity).GetComponent<Site>();
            sites.Add(site);
        }

        public void RemoveSite(Site site){
            this.sites.Remove(site);
            // CoreSite derives from CombatSite, so the core site keeps this count above zero until
            // it is removed. Its removal then leads to the star gate.
            if(GetCombatSites().Count == 0){
                if(hasCore && !spawnedCore){
                    sites.Add(Instantiate(coreSite, GetProperLocation(), Quaternion.identity).GetComponent<Site>());
                    spawnedCore = true;
                    RefreshSites();
                    return;
                }

                if(starGateSite == null){
                    return;
                }
                // The gate's position is random within the map rectangle, without the minDis
                // check.
                var gateSite = Instantiate(starGateSite,
                    new Vector3(Random.Range(-size.x/2,size.x/2), Random.Range(-size.y/2,size.y/2),0), Quaternion.identity).GetComponent<StarGateSite>();
                sites.Add(gateSite);
                gateSite.SetTargetScene(nextScene);
            }
            
            RefreshSites();
        }

        /// <summary>
        /// Picks a random point in the size rectangle centred on the origin. The point is rejected
        /// if it lies within minDis of any site or of the origin, and retries go to the overload.
        /// </summary>
        Vector3 GetProperLocation(){
            Vector3 pos = new Vector3(Random.Range(-size.x/2,size.x/2), Random.Range(-size.y/2,size.y/2),0);
            foreach (var item in sites){
                if(Vector3.Distance(item.transform.position, pos) < minDis){
                    return GetProperLocation(1);
                }
            }
            if(Vector3.Distance(pos, Vector3.zero) < minDis){
                return GetProperLocation(1);
            }
            return pos;
        }

        /// <summary>
        /// count is the retry number, and this overload skips the origin check. The first call plus
        /// counts 1 to 10 give 11 tries; count 11 then logs a warning and returns the origin.
        /// </summary>
        Vector3 GetProperLocation(int count){
            if(count > 10){
                Debug.LogWarning("未找到合适位置");
                return Vector3.zero;
            }
            Vector3 pos = new Vector3(Random.Range(-size.x/2,size.x/2), Random.Range(-size.y/2,size.y/2),0);
            foreach (var item in sites){
                if(Vector3.Distance(item.transform.position, pos) < minDis){
                    return GetProperLocation(count + 1);
                }
            }
            return pos;
        }

        public void RefreshSites(){
            list.ClearWarpPad();
            foreach (var item in sites){
                list.CreateWarpPad(item);
            }
        }

        /// <summary>
        /// With del false, pads are created for every site on top of the existing ones.
        /// </summary>
        public void RefreshSites(bool del){
            if(del){
                list.ClearWarpPad();
            }
            foreach (var item in sites){
                list.CreateWarpPad(item);
            }
        }

        public void AddSite(Site site){
            sites.Add(site);
            RefreshSites();
        }

        public void AddSite(Site site, bool del){
            sites.Add(site);
            RefreshSites(del);
        }

        /// <summary>
        /// Warp pad list, read from WarpList.current in Awake and again in Start.
        /// </summary>
        private WarpList list;

        /// <summary>
        /// Ensures at most one core site per map.
        /// </summary>
        private bool spawnedCore = false;

    }
}
