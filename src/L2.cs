/*
 * Configures the tier-two laser with the same turret choice as L1. It sets cooldown 5, 80 energy
 * per shot and turret rotateSpeed 95, and calls OnInit.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class L2 : Laser
    {
        public L2(Spaceship ship)
        {
            Hname = "光棱 MK2";
            icon = LoadIcon("L2_Icon");
            if (ship is Player) turret = Player.current.turret;
            else turret = ship.turret;
            turretImg = LoadTurretImg("L2_Turret");
            itemType = ItemType.L2;
            sound = LoadAudio("Laser");
            ammo = LoadAmmo("L2");
            speed = 5;
            cost = 80;
            rotateSpeed = 95;
            OnInit();
        }
    }
}
