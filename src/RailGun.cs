/*
 * Defines a magazine-fed rail gun and two tuned variants. OnUse fires one round per cooldown
 * period until the clip is empty, then starts a reload. The reload fills the clip with as many
 * rounds as the ship's energy can buy and charges for them up front. OnReload counts the reload
 * cooldown down, and GetState reports reload progress or clip fill for display.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 机炮 MK1
    /// </summary>
    public class RG1 : RailGun
    {
        public RG1(Spaceship ship)
        {
            Hname = "机炮 MK1";
            this.icon = LoadIcon("RG1_Icon");
            if (ship is Player)
            {
                this.turret = Player.current.turret;
            }
            else
            {
                this.turret = ship.turret;
            }
            this.turretImg = LoadTurretImg("RG1_Turret");
            this.itemType = ItemType.RG1;
            this.sound = LoadAudio("Biu");
            this.ammo = LoadAmmo("RG1");
            this.speed = 0.15f;
            this.cost = 2f;
            this.rotateSpeed = 270f;
            var temp0 = ammo.GetComponent<Ammo>();
            this.range = temp0.lifeTime * temp0.speed;
            // The clip starts full, with no energy charged for the first load.
            clip = 20;
            clipSize = 20;
            reloadSpeed = 3f;
            OnInit();
        }
    }

    /// <summary>
    /// 机炮 MK2
    /// </summary>
    public class RG2 : RailGun
    {
        public RG2(Spaceship ship)
        {
            Hname = "机炮 MK2";
            this.icon = LoadIcon("RG2_Icon");
            if (ship is Player)
            {
                this.turret = Player.current.turret;
            }
            else
            {
                this.turret = ship.turret;
            }
            this.turretImg = LoadTurretImg("RG1_Turret");
            this.itemType = ItemType.RG2;
            this.sound = LoadAudio("Biu");
            this.ammo = LoadAmmo("RG2");
            this.speed = 0.12f;
            this.cost = 1.5f;
            this.rotateSpeed = 280f;
            var temp0 = ammo.GetComponent<Ammo>();
            this.range = temp0.lifeTime * temp0.speed;
            clip = 25;
            clipSize = 25;
            reloadSpeed = 2.85f;
            OnInit();
        }

    }

    public class RailGun : Weapon, IReloadable
    {
        /// <summary>
        /// Rounds currently loaded; each shot uses one, and a reload refills it.
        /// </summary>
        public float clip;
        public float clipSize;
        public float reloadSpeed;
        public bool isReloading;
        /// <summary>
        /// Rounds a reload could not afford; GetState subtracts them so a partial load can still
        /// show as full.
        /// </summary>
        private float unusedClip;

        public bool GetReloading()
        {
            return isReloading;
        }

        /// <summary>
        /// Counts down by amount while reloading; the call after coolDown reaches 0 or below ends
        /// the reload.
        /// </summary>
        public void OnReload(float amount)
        {
            if (isReloading)
            {
                if (coolDown > 0)
                {
                    coolDown -= amount;
                }
                else
                {
                    isReloading = false;
                }
            }
        }

        /// <summary>
        /// Expected to be called repeatedly while firing. The cooldown drops only on calls that do
        /// not fire, so with speed 0.15 a shot happens roughly every 0.15 seconds of calls.
        /// </summary>
        public override void OnUse()
        {
            if (isReloading) return;
            if (coolDown <= 0)
            {
                if (clip > 0)
                {
                    turret.CreateAmmo(ammo);
                    clip--;
                    coolDown = speed;
                }
                else
                {
                    // Reloading with energy 30, cost 2 and clipSize 20 can afford 15 rounds: clip
                    // 15, unusedClip 5, energy 30 - 15 * 2 = 0. With enough energy, clip becomes
                    // clipSize and unusedClip 0.
                    isReloading = true;
                    coolDown = reloadSpeed;
                    clip = spaceship.GetEnergy() / cost >= clipSize ? clipSize : Mathf.Floor(spaceship.GetEnergy() / cost);
                    if (!(spaceship.GetEnergy() / cost >= clipSize))
                    {
                        unusedClip = clipSize - Mathf.Floor(spaceship.GetEnergy() / cost);
                    }
                    else
                    {
                        unusedClip = 0;
                    }
                    spaceship.SetEnergy(spaceship.GetEnergy() - clip * cost);
                }
            }
            else
            {
                coolDown -= Time.deltaTime;
            }
        }

        public override float GetState()
        {
            if (isReloading)
            {
                // Progress from 0 to 1. For example, reloadSpeed 3 with 1.5 left gives 0.5.
                return (reloadSpeed - coolDown) / reloadSpeed;
            }
            else
            {
                // Fill fraction of the rounds actually loaded; 0 if nothing could be loaded.
                return clip == 0 ? 0 : clip / (clipSize - unusedClip);
            }
        }


    }
}
