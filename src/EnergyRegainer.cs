/*
 * After Equipment.OnUse deducts cost, adds quantity to the ship's energy field directly rather
 * than through a setter, then starts the cooldown coroutine.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class EnergyRegainer : Equipment
    {
        public float quantity;
        public override void OnUse()
        {
            if (ship.energy < cost)
                return;
            base.OnUse();
            if (isReloading)
                return;
            ani.Play("ER_Effect");
            ship.energy += quantity;
            isReloading = true;
            coolDown = speed;
            ship.StartCoroutine(ship.ReloadItem(this));
        }
    }
}
