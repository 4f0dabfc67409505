/*
 * Configures the tier-one energy regainer: cooldown 8 and 140 energy per use. Its cost of 0 lets
 * the energy gate pass for any non-negative energy.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class ChargePal1 : EnergyRegainer
    {
        public ChargePal1(Spaceship ship)
        {
            this.ship = ship;
            Hname = "注能器 MK1";
            icon = LoadIcon("ChargePal1_Icon");
            itemType = ItemType.ER1;
            effectImg = LoadEffect("ER_Effect");
            speed = 8;
            quantity = 140;
            cost = 0;
            OnCreate();
        }
    }
}
