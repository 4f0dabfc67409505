/*
 * One entry in the warp list. SetSite stores a Site, picks an icon for its type and shows its
 * name. WarpToButton later reads the stored Site through GetSite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class WarpPad : MonoBehaviour
    {
        /// <summary>
        /// Combat, StarGate, Relic and Shop use indexes 0 to 3, so at least four sprites are
        /// needed.
        /// </summary>
        public Sprite[] icons;
        public Image icon;
        public Text title;

        private Site target;

        public void SetSite(Site site)
        {
            target = site;
            // Other site types keep whatever icon was shown before.
            switch (site.type)
            {
                case SiteType.Combat:
                    icon.overrideSprite = icons[0];
                    break;
                case SiteType.StarGate:
                    icon.overrideSprite = icons[1];
                    break;
                case SiteType.Relic:
                    icon.overrideSprite = icons[2];
                    break;
                case SiteType.Shop:
                    icon.overrideSprite = icons[3];
                    break;
            }
            title.text = site.hname;


        }

        public Site GetSite()
        {
            // Null until SetSite has been called.
            return target;
        }
    }
}
