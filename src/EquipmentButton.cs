/*
 * Drives one equipment slot button. Every frame it reads slot index from the player, shows that
 * equipment and swaps the background to disabledSprite while energy is below its cost. A press
 * held over one second shows the item's name and swallows the click that follows. Otherwise a
 * click either uses the equipment or, while the player is editing equipment, swaps the pending
 * item from Global.change into the slot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class EquipmentButton : ItemButton
    {
        public Sprite normalSprite;
        public Sprite disabledSprite;

        public Image img;
        public int index;
        public GameObject box;

        Player p;
        Equipment e;

        bool flag; //是否按住
        bool isLong;//是否长按
        float dragTime;

        protected override void Start()
        {
            base.Start();
            p = Player.current;
        }

        void Update()
        {
            // The slot is polled every frame rather than on change, so edits made elsewhere show
            // up on the next frame.
            if (p.equipments[index] != null)
                e = p.equipments[index];
            else
                e = null;

            // SetItem ignores null, so an emptied slot keeps showing its previous item.
            SetItem(e);

            if (e != null)
            {
                if (p.energy < e.cost) img.overrideSprite = disabledSprite;
                else img.overrideSprite = normalSprite;
            }

            if (flag == true)
                dragTime += Time.deltaTime;

            // dragTime is reset only on pointer up, so clearing flag here stops the name from
            // showing again until the next press.
            if (flag == true && dragTime > 1 && e != null)
            {
                Player.current.floatText.ShowText(e.Hname, 1);
                flag = false;
                isLong = true;
            }
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);

            if (PauseManager.GetState()) return;

            // A long press still ends in a click on release, and isLong makes that one click do
            // nothing.
            if (isLong == true)
            {
                isLong = false;
                return;
            }

            if (p.isEditingEquipment)
            {
                if (p.equipments[index] != null)
                {
                    // The old equipment is dropped into a new Box at the player before the slot is
                    // overwritten, so it can be picked up again.
                    Box box_ = Instantiate(box, p.transform.position, Quaternion.identity).GetComponent<Box>();
                    box_.SetItem(p.equipments[index]);
                }
                p.equipments[index] = (Equipment)Global.change.item;
                p.isEditingEquipment = false;
                Destroy(Global.change.gameObject);
                Player.current.Save();
            }
            else
                if(e != null && !e.GetReloading() && p.energy>=e.cost)
                    e.OnUse();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            flag = true;
        }


        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            flag = false;
            dragTime = 0;
        }

    }
}
