/*
 * Each frame, checks whether the map's combat site count has fallen to combatSitesLeft or below.
 * When it has, it adds this object's Site to the map once and disables itself.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class AddSiteWhen : MonoBehaviour
    {
        public int combatSitesLeft = 0;

        private void Update()
        {
            if (MapManager.current.GetCombatSites().Count <= combatSitesLeft)
            {
                MapManager.current.AddSite(GetComponent<Site>());
                enabled = false;
            }
        }
    }
}
