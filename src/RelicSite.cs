/*
 * Start fills the box with an item of a random listed type, without calling base Start.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class RelicSite : Site
    {
        public Box box;
        public ItemType[] types;
        
        protected override void Start()
        {
            box.SetItem(Item.GetItem(types[Random.Range(0,types.Length)],Player.current));
        }

    }
}
