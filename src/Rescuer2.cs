/*
 * Configures the tier-two shield recharger: cooldown 9, 108 energy per use and 98 shelter
 * restored. It is built for ItemType.SG2 and code 20012.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Rescuer2 : ShelterGenerator
    {
        public Rescuer2(Spaceship ship)
        {
            this.ship = ship;
            Hname = "护盾回充器 MK2";
            icon = LoadIcon("Rescuer2_Icon");
            itemType = ItemType.SG2;
            effectImg = LoadEffect("SG_Effect");
            speed = 9;
            cost = 108;
            quantity = 98;
            OnCreate();
        }

    }
}
