/*
 * Temporarily raises the owning ship's moveSpeed by quantity for time seconds, after the same
 * energy and cooldown gates as other equipment.
 */
using Welnolor.Stars;
using UnityEngine;
using System.Collections;

namespace Welnolor.Stars
{
    public class Booster : Equipment
    {
        public float quantity;
        public float time;

        public override void OnUse()
        {
            if (ship.energy < cost)
                return;
            base.OnUse();
            if (isReloading)
                return;
            ani.Play("Booster_Effect");
            ship.moveSpeed += quantity;
            // Booster is not a MonoBehaviour, so both coroutines run on the ship. Ticker subtracts
            // the same quantity it added after WaitForSeconds(time), which undoes the boost.
            ship.StartCoroutine(Ticker(time));
            isReloading = true;
            coolDown = speed;
            ship.StartCoroutine(ship.ReloadItem(this));
        }

        IEnumerator Ticker(float time)
        {
            yield return new WaitForSeconds(time);
            ship.moveSpeed -= quantity;
        }
    }
}
