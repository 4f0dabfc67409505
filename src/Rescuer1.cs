/*
 * Configures the tier-one shield recharger: cooldown 10, 100 energy per use and 80 shelter
 * restored. The tutorial drains exactly this quantity to demonstrate it.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Rescuer1 : ShelterGenerator
    {
        public Rescuer1(Spaceship ship)
        {
            this.ship = ship;
            Hname = "护盾回充器 MK1";
            icon = LoadIcon("Rescuer1_Icon");
            itemType = ItemType.SG1;
            effectImg = LoadEffect("SG_Effect");
            speed = 10;
            cost = 100;
            quantity = 80;
            OnCreate();
        }

    }
}
