/*
 * Configures the tier-two energy regainer: cooldown 7.5, 160 energy per use and zero cost. It is
 * built for ItemType.ER2 and code 20022.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class ChargePal2 : EnergyRegainer
    {
        public ChargePal2(Spaceship ship)
        {
            this.ship = ship;
            Hname = "注能器 MK2";
            icon = LoadIcon("ChargePal2_Icon");
            itemType = ItemType.ER2;
            effectImg = LoadEffect("ER_Effect");
            speed = 7.5f;
            quantity = 160;
            cost = 0;
            OnCreate();
        }
    }
}
