/*
 * Configures the tier-one booster: +3.5 moveSpeed for 10 seconds, cooldown 15 and energy cost 100.
 * ship must be set before OnCreate looks up the effect renderer.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Booster1 : Booster
    {
        public Booster1(Spaceship ship)
        {
            this.ship = ship;
            Hname = "辅助推进器 MK1";
            icon = LoadIcon("Booster1_Icon");
            itemType = ItemType.Booster1;
            effectImg = LoadEffect("Booster_Effect");
            speed = 15;
            cost = 100;
            quantity = 3.5f;
            time = 10;
            OnCreate();
        }
    }
}
