/*
 * Defines a shotgun-style weapon and one variant. Each OnUse with enough energy fires count rounds
 * at once, pays the cost and starts a reload lasting speed seconds. OnReload counts that down and
 * GetState reports the progress. When the player lacks energy, an out-of-energy message is shown,
 * limited by a call counter.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 散花 MK1
    /// </summary>
    public class XD1 : XD
    {
        public XD1(Spaceship ship)
        {
            Hname = "散花 MK1";
            this.icon = LoadIcon("XD1_Icon");
            if (ship is Player)
            {
                this.turret = Player.current.turret;
            }
            else
            {
                this.turret = ship.turret;
            }
            this.turretImg = LoadTurretImg("XD1_Turret");
            this.itemType = ItemType.XD1;
            this.sound = LoadAudio("Biu");
            this.ammo = LoadAmmo("XD1");
            speed = 0.3f;
            this.cost = 10f;
            this.rotateSpeed = 360f;
            var temp0 = ammo.GetComponent<Ammo>();
            this.range = temp0.lifeTime * temp0.speed;
            // Six rounds leave the turret on every shot.
            count = 6;
            OnInit();
        }
    }

    public class XD : Weapon, IReloadable
    {
        public float count;
        public bool isReloading;

        /// <summary>
        /// Counts failed calls between out-of-energy messages.
        /// </summary>
        private int toastCD;


        public bool GetReloading()
        {
            return isReloading;
        }

        public void OnReload(float amount)
        {
            if (!isReloading) return;
            // Counts down by amount; the reload ends once the cooldown reaches 0.
            coolDown -= amount;
            if (coolDown <= 0)
            {
                isReloading = false;
            }
        }

        public override void OnUse()
        {
            // Energy is checked and charged once per volley, not per round.
            if (spaceship.GetEnergy() >= cost)
            {
                for (int i = 0; i < count; i++)
                {
                    turret.CreateAmmo(ammo);
                }
                coolDown = speed;
                spaceship.SetEnergy(spaceship.GetEnergy() - cost);
                // Marks the weapon as reloading after every volley, so the caller waits on
                // OnReload before the next one.
                isReloading = true;
                return;
            }

            // Only the player gets the message. It appears immediately, then once every 61 failing
            // calls, as the counter runs down from 60.
            if (spaceship is Player)
            {
                if (toastCD <= 0)
                {
                    spaceship.MakeToast("能量不足");
                    toastCD = 60;
                }
                else
                {
                    toastCD--;
                }
            }
        }

        public override float GetState()
        {
            // Shows reload progress: 0.15 left of speed 0.3 gives 0.5, and 1 once the cooldown is
            // used up.
            return 1 - coolDown / speed;
        }
    }

}
