/*
 * Base for weapons and equipment, with a display name, an icon and a type tag. Two factories build
 * the concrete item for a ship, one from an ItemType and one from an integer code. A value that
 * matches no case in a switch yields null.
 */
using Welnolor.Stars;
using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    public class Item
    {
        public string Hname;
        public Sprite icon;

        public ItemType itemType;

        /// <summary>
        /// The base icon path is the bare name under Resources; Equipment overrides it with its
        /// icon folder.
        /// </summary>
        protected virtual Sprite LoadIcon(string name) => Resources.Load<Sprite>(name);

        /// <summary>
        /// Plain items report 0; Equipment and the weapons shown override this with their
        /// readiness.
        /// </summary>
        public virtual float GetState() => 0;

        public static Item GetItem(ItemType type, Spaceship owner)
        {
            switch (type)
            {
                case ItemType.RG1: return new RG1(owner);
                case ItemType.RG2: return new RG2(owner);
                case ItemType.L1: return new L1(owner);
                case ItemType.L2: return new L2(owner);
                case ItemType.Bomber1: return new Bomber1(owner);
                case ItemType.Bomber2: return new Bomber2(owner);
                case ItemType.XD1: return new XD1(owner);
                // Enum names and class names differ here: SG maps to Rescuer and ER to ChargePal.
                case ItemType.SG1: return new Rescuer1(owner);
                case ItemType.SG2: return new Rescuer2(owner);
                case ItemType.ER1: return new ChargePal1(owner);
                case ItemType.ER2: return new ChargePal2(owner);
                case ItemType.AR1: return new AR1(owner);
                case ItemType.AR2: return new AR2(owner);
                case ItemType.Booster1: return new Booster1(owner);
                default: return null;
            }
        }
        /// <summary>
        /// The integer codes follow the same order as the enum switch. 10011–10041 cover RG1
        /// through XD1, 20011–20041 cover Rescuer1 through Booster1, and any other code returns
        /// null.
        /// </summary>
        public static Item GetItem(int type, Spaceship owner)
        {
            switch (type)
            {
                case 10011: return new RG1(owner);
                case 10012: return new RG2(owner);
                case 10021: return new L1(owner);
                case 10022: return new L2(owner);
                case 10031: return new Bomber1(owner);
                case 10032: return new Bomber2(owner);
                case 10041: return new XD1(owner);
                case 20011: return new Rescuer1(owner);
                case 20012: return new Rescuer2(owner);
                case 20021: return new ChargePal1(owner);
                case 20022: return new ChargePal2(owner);
                case 20031: return new AR1(owner);
                case 20032: return new AR2(owner);
                case 20041: return new Booster1(owner);
                default: return null;
            }
        }
    }
}
