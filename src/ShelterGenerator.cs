/*
 * After Equipment.OnUse charges energy, adds quantity to the ship's shelter. The reload check
 * after the base call skips the effect during cooldown.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class ShelterGenerator : Equipment
    {
        public float quantity;
        public override void OnUse()
        {
            if (ship.energy < cost)
                return;
            base.OnUse();
            if (isReloading)
                return;
            ani.Play("SG_Effect");
            ship.shelter += quantity;
            isReloading = true;
            coolDown = speed;
            ship.StartCoroutine(ship.ReloadItem(this));
        }
    }

}
