/*
 * Defines two bomb-launcher weapons that differ only in their names, assets and numbers. Each
 * constructor picks the turret, loads its resources by name, sets fire interval, energy cost and
 * turn speed, and derives range from the ammo prefab. It ends with OnInit, which reads the owning
 * ship back from the turret.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    /// <summary>
    /// 雷鸣 MK1
    /// </summary>
    public class Bomber1 : BombLauncher
    {
        public Bomber1(Spaceship ship)
        {
            Hname = "雷鸣 MK1";
            this.icon = LoadIcon("Bomber1_Icon");
            // The player's weapon always binds to Player.current.turret, not the passed ship's
            // turret field.
            if (ship is Player)
            {
                this.turret = Player.current.turret;
            }
            else
            {
                this.turret = ship.turret;
            }
            this.turretImg = LoadTurretImg("Bomber1_Turret");
            this.itemType = ItemType.Bomber1;
            this.sound = LoadAudio("BomberLaunch");
            this.ammo = LoadAmmo("Bomber1");
            this.speed = 1f;
            this.cost = 30f;
            this.rotateSpeed = 180f;
            var temp0 = ammo.GetComponent<Ammo>();
            // Range is how far a round travels before expiring. For example, lifeTime 5 and speed
            // 10 give range 50.
            this.range = temp0.lifeTime * temp0.speed;
            // Must run last, because OnInit reads turret.spaceship and needs the turret assigned
            // above.
            OnInit();
        }
    }

    /// <summary>
    /// 雷鸣 MK2
    /// </summary>
    public class Bomber2 : BombLauncher
    {
        public Bomber2(Spaceship ship)
        {
            Hname = "雷鸣 MK2";
            this.icon = LoadIcon("Bomber2_Icon");
            if (ship is Player)
            {
                this.turret = Player.current.turret;
            }
            else
            {
                this.turret = ship.turret;
            }
            this.turretImg = LoadTurretImg("Bomber2_Turret");
            this.itemType = ItemType.Bomber2;
            this.sound = LoadAudio("BomberLaunch");
            this.ammo = LoadAmmo("Bomber2");
            this.speed = 0.9f;
            this.cost = 35f;
            this.rotateSpeed = 180f;
            var temp0 = ammo.GetComponent<Ammo>();
            this.range = temp0.lifeTime * temp0.speed;
            OnInit();
        }
    }
}
