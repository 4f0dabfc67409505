/*
 * Base for ship-mounted devices. It holds the cost, the cooldown length (speed) and the effect
 * sprite and animation found under the owning ship. OnUse gates on cooldown and energy and charges
 * the cost. Subclasses then apply their effect, set isReloading and coolDown, and pass themselves
 * to ship.ReloadItem. GetState turns the remaining cooldown into a readiness fraction.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class Equipment : Item, IReloadable
    {
        public Animation ani;
        public Sprite effectImg;
        public Spaceship ship;
        public float speed;
        public float cost;
        /// <summary>
        /// Time left before reuse; subclasses set it to speed on each use.
        /// </summary>
        protected float coolDown = 0;

        protected SpriteRenderer r;

        public virtual void OnUse()
        {
            // Cooldown and energy gates; subclasses check the same gates before their own effect.
            if(isReloading)
                return;
            if (ship.energy < cost)
                return;
            r.sprite = effectImg;
            ship.energy -= cost;
        }

        /// <summary>
        /// Example: speed 8 and coolDown 2 give (8-2)/8 = 0.75; a fresh item with coolDown 0 gives
        /// 1.
        /// </summary>
        public override float GetState() => (speed - coolDown) / speed;

        public void OnReload(float amount)
        {
            // Counts down on every call, whether or not the item is reloading. isReloading clears
            // once coolDown reaches zero or below.
            coolDown -= amount;
            if (coolDown <= 0)
                isReloading = false;
        }

        protected bool isReloading = false;
        public bool GetReloading() => isReloading;

        protected void OnCreate()
        {
            // Requires ship to be set, with an Effects/EquipmentEffect child that holds a
            // SpriteRenderer; every constructor shown assigns ship first.
            r = ship.transform.Find("Effects").Find("EquipmentEffect").GetComponent<SpriteRenderer>();
            ani =r.GetComponent<Animation>();
        }

        protected Sprite LoadEffect(string name) => Resources.Load<Sprite>("Texture/Item/Equipment/Effect/" + name);

        protected override Sprite LoadIcon(string name) => Resources.Load<Sprite>("Texture/Item/Equipment/Icon/" + name);

        /// <summary>
        /// Sets the effect's world rotation to the ship's rotation with its z component negated and
        /// x and y dropped.
        /// </summary>
        public void KeepDisplay() => r.transform.rotation = new Quaternion(0, 0, -ship.transform.rotation.z, ship.transform.rotation.w);

        /// <summary>
        /// Rebinds an existing item to another ship by repeating the OnCreate lookup against it.
        /// </summary>
        public void SetOwner(Spaceship ship)
        {
            this.ship = ship;
            r = ship.transform.Find("Effects").Find("EquipmentEffect").GetComponent<SpriteRenderer>();
            ani = r.GetComponent<Animation>();
        }

        public void ClearStatue()
        {
            // Clears the cooldown so the item is usable at once.
            coolDown = 0;
            isReloading = false;
        }
    }

}
