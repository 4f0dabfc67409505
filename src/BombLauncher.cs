/*
 * Fires ammo through the weapon's turret whenever the ship has enough energy, charges cost and
 * starts a cooldown equal to speed. OnReload counts that cooldown down, and GetState turns it into
 * a readiness value.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class BombLauncher : Weapon, IReloadable
    {
        public bool isReloading;
        /// <summary>
        /// Throttles the low-energy toast so that it does not repeat on every failed call.
        /// </summary>
        int toastCD = 0;

        public bool GetReloading() => isReloading;

        /// <summary>
        /// Same reload rule as Laser: counts the cooldown down only while reloading.
        /// </summary>
        public void OnReload(float amount)
        {
            if (!isReloading)
                return;
            coolDown -= amount;
            if (coolDown <= 0)
                isReloading = false;
        }

        /// <summary>
        /// OnUse does not check isReloading itself, so callers must gate it with GetReloading.
        /// </summary>
        public override void OnUse()
        {
            if (spaceship.GetEnergy() >= cost)
            {
                turret.CreateAmmo(ammo);
                coolDown = speed;
                spaceship.SetEnergy(spaceship.GetEnergy() - cost);
                isReloading = true;
            }
            else
            {
                if (spaceship is Player)
                {
                    if (toastCD <= 0)
                    {
                        spaceship.MakeToast("能量不足");
                        // After a toast, calls 2 to 61 only decrement the counter from 60 to 0,
                        // and call 62 toasts again; successful shots leave the counter as it is.
                        toastCD = 60;
                    }
                    else toastCD--;
                }
            }
        }

        /// <summary>
        /// Example: speed 4 and coolDown 1 give 1 - 0.25 = 0.75; right after firing, coolDown
        /// equals speed, which gives 0.
        /// </summary>
        public override float GetState() => 1 - (coolDown / speed);
    }
}
