/*
 * Enemy that equips a charge device in slot 0 and its configured weapon type on its turret. Its
 * equipment loop fires the charge whenever energy is low.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 环型比例为 4：6，中间位置：0，该敌机为近战炸弹潜行
    /// </summary>
    public class Dummy : Enemy
    {
        public ItemType weaponType;
        protected override void Start()
        {
            base.Start();
            equipments[0] = new ChargePal1(this);
            turret?.SetWeapon(Item.GetItem(weaponType, this) as Weapon);
        }

        protected override IEnumerator EquipmentBehavior()
        {
            while (hp > 0)
            {
                yield return 0;
                // Uses the charge device when energy is below 20 and the device is not reloading,
                // so it is not triggered again mid-reload.
                if (energy < 20 && !equipments[0].GetReloading())
                {
                    equipments[0].OnUse();
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
