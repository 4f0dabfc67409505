/*
 * Sets up tier-one armour repair: cooldown 6, energy cost 160 and 100 armour per use. ship is
 * assigned first because OnCreate searches under it for the effect renderer.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class AR1 : ArmorRepairer
    {
        public AR1(Spaceship ship)
        {
            this.ship = ship;
            Hname = "纳米修复器 MK1";
            icon = LoadIcon("AR1_Icon");
            itemType = ItemType.AR1;
            effectImg = LoadEffect("AR_Effect");
            speed = 6;
            cost = 160;
            quantity = 100;
            OnCreate();
        }
    }
}
