/*
 * Static state shared across scenes: saved money, weapon and equipment slot indices, the toast
 * prefab and toast manager, plus run values such as hp, energy and the debug flag.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class Global
    {
        public static bool isDebugMode = false;

        public static string nextScene;
        public static Toast toast;
        public static GameObject toastManager;

        public static int weaponCode = -1;

        public static Weapon[] weapons;

        public static Equipment[] equipments;

        public static int[] iweapons = new int[2];

        public static int[] iequipments = new int[2];

        public static float hp = -1;

        public static float energy = -1;

        public static float money = 0;

        public static Box change;
    }
}
