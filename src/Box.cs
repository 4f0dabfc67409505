/*
 * A pickup crate. It shows its item's icon, or its own image, on the interaction button. On
 * interaction it swaps a weapon in, starts an equipment swap, or just pays out money, then saves
 * and destroys itself. A weapon swap drops the old weapon into a copy of this crate, so the player
 * can pick it up again. Entering and leaving the trigger show and hide the item name; leaving also
 * cancels equipment editing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class Box : InteractiveStructure
    {
        [HideInInspector]
        public Item item = null;

        [HideInInspector]
        public float money = 0;
        public FloatText text;

        protected override void Start()
        {
            base.Start();
            if (item != null) btn.img.overrideSprite = item?.icon;
            else btn.img.overrideSprite = img;
        }

        public override void OnInteract()
        {
            switch (item)
            {
                case Weapon w:
                    // Instantiate copies this crate at the player. SetItemAndMoney then gives the
                    // copy the old weapon and zero money, so a swap never duplicates credits.
                    if (player.turret.GetWeapon() != null)
                        Instantiate(gameObject, player.transform.position, Quaternion.identity).GetComponent<Box>().SetItemAndMoney(player.turret.GetWeapon(), 0);
                    player.turret.SetWeapon(w);
                    player.SetWeapon(w, player.GetWeaponCode());
                    WeaponSwicher.current.Refresh();
                    player.Save();
                    // break leads on to the money payout, the save and Destroy below.
                    break;
                case Equipment e:
                    if (!player.isEditingEquipment)
                    {
                        // The swap does not finish here. Global.change records this crate and the
                        // edit sign is shown, while a second interaction cancels it. The return
                        // keeps the crate alive.
                        Global.change = this;
                        player.isEditingEquipment = true;
                        StopAllCoroutines();
                        EditSign.current.SetActive(true);
                    }
                    else
                    {
                        player.isEditingEquipment = false;
                        EditSign.current.SetActive(false);
                    }
                    return;
            }
            // Reached for weapons and for a null item, so an empty crate only pays its money.
            Global.money += money;
            SaveManager.SaveGame();
            Destroy(gameObject);
        }

        protected override void OnTriggerEnter2D(Collider2D other)
        {
            if (!other.CompareTag("Player")) return;
            base.OnTriggerEnter2D(other);
            if (item != null)
            {
                text.gameObject.SetActive(true);
                text.Show(item.Hname);
            }
        }

        protected override void OnTriggerExit2D(Collider2D other)
        {
            if (!other.CompareTag("Player")) return;
            base.OnTriggerExit2D(other);
            if (text && item != null)
                text.Hide();
            // Leaving the trigger always cancels any pending equipment edit.
            player.isEditingEquipment = false;
            EditSign.current.SetActive(false);
        }

        private void OnCollisionStay2D(Collision2D other)
        {
            // While the crate touches a Hitable-layer body, it moves up half a unit per contact
            // step until it is clear.
            if (other.gameObject.layer == LayerMask.NameToLayer("Hitable"))
                transform.position += Vector3.up * .5f;
        }

        public void SetItem(Item item)
        {
            this.item = item;
        }

        public void SetItemAndMoney(Item item, float money)
        {
            this.item = item;
            this.money = money;
        }
    }
}
