/*
 * Base class for turret weapons. It holds the turret and owning ship, ammo prefab, sprites, sound
 * and tuning values, and loads each asset from Resources by folder and name. Subclass constructors
 * fill these values, and OnInit then takes the ship from the turret. OnUse does nothing unless a
 * subclass overrides it, and GetState defaults to the remaining cooldown fraction.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Weapon : Item
    {
        /// <summary>
        /// Remaining time before the next shot; subclasses also reuse it as the reload timer.
        /// </summary>
        protected float coolDown;
        public ShipTurret turret;
        public Spaceship spaceship;
        public GameObject ammo;
        public Sprite turretImg;
        public AudioClip sound;

        /// <summary>
        /// Seconds between shots, also the divisor in GetState.
        /// </summary>
        public float speed;
        public float cost;
        public float range;
        public float rotateSpeed;

        protected virtual void OnInit()
        {
            // Requires turret to be set and to already know its spaceship.
            spaceship = turret.spaceship;
        }

        /// <summary>
        /// 用于处理子弹生成的逻辑以及其他逻辑，在子类中重写
        /// </summary>
        public virtual void OnUse()
        {

        }

        protected GameObject LoadAmmo(string name)
        {
            return Resources.Load<GameObject>("Prefab/Ammo/" + name);
        }

        protected override Sprite LoadIcon(string name)
        {
            return Resources.Load<Sprite>("Texture/Item/Weapon/Icon/" + name);
        }

        protected virtual Sprite LoadTurretImg(string name)
        {
            return Resources.Load<Sprite>("Texture/Item/Weapon/Turret/" + name);
        }

        protected virtual AudioClip LoadAudio(string name)
        {
            return Resources.Load<AudioClip>("Audio/Combat/" + name);
        }

        public override float GetState()
        {
            // For example, 0.05 left of speed 0.15 gives about 0.33.
            return coolDown / speed;
        }

        /// <summary>
        /// Rebinds the weapon to a ship and that ship's current turret, such as when a weapon
        /// changes owner.
        /// </summary>
        public void SetOwner(Spaceship ship)
        {
            spaceship = ship;
            turret = ship.turret;
        }

        /// <summary>
        /// Clears cooldown and, for rail guns, any running reload, so the weapon is ready to fire.
        /// </summary>
        public void ClearStatue()
        {
            coolDown = 0;
            if (this is RailGun r)
            {
                r.isReloading = false;
            }
        }

    }
}
