/*
 * An energy-fed turret weapon. Each OnUse with enough energy spawns ammo from the turret, charges
 * cost and starts a cooldown of speed. Without enough energy, a player gets a throttled toast
 * instead.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Laser : Weapon, IReloadable
    {
        public bool isReloading;
        int toastCD = 0;

        public bool GetReloading() => isReloading;

        /// <summary>
        /// A call while not reloading does nothing; otherwise the cooldown counts down by amount.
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
        /// No isReloading check is made here; callers must consult GetReloading.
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
                        // After a toast, the next 60 failed calls only decrement the counter, so
                        // the warning reappears on the 62nd failed call.
                        toastCD = 60;
                    }
                    else toastCD--;
                }

            }
        }

        /// <summary>
        /// Example: speed 5 and coolDown 5 right after firing give 0; coolDown 0 gives 1.
        /// </summary>
        public override float GetState() => 1 - (coolDown / speed);
    }
}
