/*
 * Button that switches the player's weapon between codes 0 and 1. Clicks change the code on the
 * player, and Refresh shows the turret's current weapon through SetItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class WeaponSwicher : ItemButton
    {
        public static WeaponSwicher current;
        private Player player;

        void Awake()
        {
            current = this;
        }

        protected override void Start()
        {
            base.Start();
            player = Player.current;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // The base click runs before the pause check, but the weapon does not change while
            // PauseManager.GetState() is true.
            base.OnPointerClick(eventData);

            if (PauseManager.GetState()) return;

            // Code 0 goes to 1 and code 1 wraps to 0; a negative code is only raised by one, so -2
            // becomes -1.
            if (player.GetWeaponCode() < 1)
            {
                player.SetWeaponCode(player.GetWeaponCode() + 1);
            }
            else
            {
                player.SetWeaponCode(0);
            }
        }

        public void Refresh()
        {
            SetItem(player.turret.GetWeapon());
        }
    }
}
