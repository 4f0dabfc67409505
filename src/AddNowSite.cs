/*
 * Registers itself with MapManager on Start, which adds it and rebuilds the warp pads.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class AddNowSite : Site
    {
        protected override void Start()
        {
            base.Start();
            MapManager.current.AddSite(this);
        }       
    }
}
