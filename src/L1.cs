/*
 * Configures the tier-one laser. The turret comes from Player.current for the player and from the
 * ship's own turret otherwise. It then sets cooldown 4, 60 energy per shot and turret rotateSpeed
 * 90, and calls OnInit.
 */
using Welnolor.Stars;
using UnityEngine;

namespace Welnolor.Stars
{
    public class L1 : Laser
    {
        public L1(Spaceship ship)
        {
            Hname = "光棱 MK1";
            icon = LoadIcon("L1_Icon");
            if (ship is Player) turret = Player.current.turret;
            else turret = ship.turret;
            turretImg = LoadTurretImg("L1_Turret");
            itemType = ItemType.L1;
            sound = LoadAudio("Laser");
            ammo = LoadAmmo("L1");
            speed = 4;
            cost = 60;
            rotateSpeed = 90;
            OnInit();
        }
    }
}
