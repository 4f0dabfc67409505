/*
 * Sells one item for Global.money. The price is drawn once in Start between the item's minMoney
 * and maxMoney and rounded down. Each purchase deducts the price and drops a Box holding a fresh
 * item three units below the shop. The separate instance real exists only to show the item's name
 * next to the price.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class Shop : InteractiveStructure
    {
        public FloatText text;

        public GameObject box;

        public ShopItem item;

        Item real;

        protected override void Start()
        {
            base.Start();

            // Drawn once, so the shown price and the charged price stay the same for this shop.
            item.money = Mathf.FloorToInt(Random.Range(item.minMoney, item.maxMoney));

            real = Item.GetItem(item.item, player);
        }

        public override void OnInteract()
        {
            // 购买
            if (Global.money >= item.money)
            {
                Global.money -= item.money;

                Box current = Instantiate(box, transform.position + Vector3.down * 3, Quaternion.identity).GetComponent<Box>();
                // Each purchase hands out a new Item instance.
                current.SetItemAndMoney(Item.GetItem(item.item, player), 0);
            }
            else
                text.ShowText("余额不足", 1);
        }

        protected override void OnTriggerEnter2D(Collider2D other)
        {
            // The base runs first and filters by layer, while the price text needs the collider to
            // carry a Player component.
            base.OnTriggerEnter2D(other);
            if (other.GetComponent<Player>())
            {
                text.Show(real.Hname + "\n" +
                item.money + "C");
            }
        }

        protected override void OnTriggerExit2D(Collider2D other)
        {
            base.OnTriggerExit2D(other);
            if (other.CompareTag("Player"))
                text.Hide();
        }
    }
}
