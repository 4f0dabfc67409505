/*
 * Close-range enemy that circles the player's front and uses a booster and a charge device once a
 * second. Its Movement steers relative to the target in a ring about 3 units wide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 环型比例为 4：6，中间位置：0，该敌机为近战正面环绕
    /// </summary>
    public class Ling : Enemy
    {
        public ItemType weaponType;

        protected override void Start()
        {
            base.Start();
            turret?.SetWeapon(Item.GetItem(weaponType, this) as Weapon);
            // Ships with equipmentCount 0 keep only their weapon; EquipmentBehavior checks the
            // same value and exits.
            if (equipmentCount == 0) return;
            equipments[0] = new Booster1(this);
            equipments[1] = new ChargePal1(this);
        }

        /// <summary>
        /// Unlike the base class there is no random start delay. Beyond 3.1 units it turns 45
        /// degrees off the target, under 2.9 it turns 135 degrees off, and in between 90 degrees,
        /// so it spirals in and circles.
        /// </summary>
        protected override IEnumerator Movement()
        {
            while (hp > 0)
            {
                yield return 0;
                if (canMove && HasTarget())
                {
                    transform.Translate(0, moveSpeed * Time.deltaTime, 0, Space.Self);
                    if (turret)
                        turret.transform.position = transform.TransformPoint(turretLocation);


                    //环型Boss的走A
                    float angle;
                    Vector3 temp = target.position - transform.position;
                    angle = Vector2.SignedAngle(Vector2.up, target.position - transform.position);
                    if (temp.magnitude > 3.1f)
                    {
                        RotateTo(angle + 45);
                    }
                    else if (temp.magnitude < 2.9f)
                    {
                        RotateTo(angle + 135);
                    }
                    else
                    {
                        RotateTo(angle + 90);
                    }
                }
            }
        }

        protected override IEnumerator EquipmentBehavior()
        {
            if (equipmentCount == 0) yield break;

            // Uses both devices together every second, with no energy or reload check here.
            while (gameObject)
            {
                yield return new WaitForSeconds(1f);
                equipments[0].OnUse();
                equipments[1].OnUse();
            }
        }

    }
}
