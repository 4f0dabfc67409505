/*
 * Moves the enemy info panel's target to another shootable object inside the turret's range. Each
 * click checks colliders on the "Main" layer within that range around the player.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class SwitchTargetButton : HButton
    {
        private Player player;

        protected override void Start()
        {
            base.Start();
            // Reads Player.current in Start, so the player must exist by then.
            player = Player.current;
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);

            Collider2D[] cols = Physics2D.OverlapCircleAll(player.transform.position, player.turret.GetRange(), LayerMask.GetMask("Main"));

            foreach (Collider2D c in cols)
            {
                // Takes the first "Shootable" hit that is not the current target; when there is
                // none, the target stays unchanged.
                if (c.transform.CompareTag("Shootable") && c.transform != EnemyInfoPanel.GetTargetTransform())
                {
                    EnemyInfoPanel.SetTarget(c.GetComponent<AttackableItem>());
                    return;
                }
            }
        }
    }
}
