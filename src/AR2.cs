/*
 * Sets up tier-two armour repair: cooldown 5, energy cost 170 and 115 armour per use. It reuses
 * the same effect sprite as tier one.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class AR2 : ArmorRepairer
    {
        public AR2(Spaceship ship)
        {
            this.ship = ship;
            Hname = "纳米修复器 MK2";
            icon = LoadIcon("AR2_Icon");
            itemType = ItemType.AR2;
            effectImg = LoadEffect("AR_Effect");
            speed = 5;
            cost = 170;
            quantity = 115;
            OnCreate();
        }
    }
}
