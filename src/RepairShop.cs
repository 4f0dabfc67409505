/*
 * Trades the player's energy for hit points a limited number of times. Each successful interaction
 * subtracts cost, adds amount through SetHp and counts a use. After useTime uses, the sprite
 * switches to broken and the effect shows for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class RepairShop : InteractiveStructure
    {
        public FloatText text;
        public float cost;
        public float amount;
        public int useTime;
        public Sprite broken;
        public GameObject effect;

        private int used;

        public override void OnInteract()
        {
            // Energy is checked before usage, so a used-up shop still reports low energy first
            // when the player cannot pay.
            if (player.energy < cost)
            {
                text.ShowText("能量不足", 1);
                return;
            }

            if (used >= useTime)
            {
                text.ShowText("系统已瘫痪", 1);
                return;
            }

            player.SetHp(player.hp + amount);
            player.energy -= cost;
            used++;
            text.ShowText("修复成功", 1);

            // Example: with useTime 3, the third repair breaks the shop, and the fourth attempt
            // gets the second refusal message.
            if (used >= useTime)
            {
                GetComponent<SpriteRenderer>().sprite = broken;
                StartCoroutine(_Break());
            }
        }

        IEnumerator _Break()
        {
            effect.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            effect.gameObject.SetActive(false);
        }

        protected override void OnTriggerEnter2D(Collider2D other)
        {
            // Requires the Player tag here, on top of the Player layer that the base checks.
            if (!other.CompareTag("Player")) return;
            base.OnTriggerEnter2D(other);
            text.Show(cost + "GJ能量 -> " + amount + " 护甲");
        }

        protected override void OnTriggerExit2D(Collider2D other)
        {
            if (!other.CompareTag("Player")) return;
            base.OnTriggerExit2D(other);
            text.Hide();
        }
    }
}
