/*
 * Restores armour on the owning ship. When the energy check and Equipment.OnUse both pass, it
 * plays the effect, raises hp through SetHp by quantity and starts the cooldown coroutine.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class ArmorRepairer : Equipment
    {
        public float quantity;
        public override void OnUse()
        {
            if (ship.energy < cost)
                return;
            base.OnUse();
            // base.OnUse has already returned without charging if the item is reloading; this
            // check skips the effect too.
            if (isReloading)
                return;
            ani.Play("AR_Effect");
            ship.SetHp(ship.hp + quantity);
            isReloading = true;
            coolDown = speed;
            ship.StartCoroutine(ship.ReloadItem(this));
        }
    }
}
