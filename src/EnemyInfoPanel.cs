using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    /// <summary>
    /// HUD panel with the locked target's name, hp and energy. The target is static, so any script
    /// can set or read it.
    /// </summary>
    public class EnemyInfoPanel : MonoBehaviour
    {
        public Text title;
        public HProgressBar hpBar;
        public HProgressBar energyBar;

        private static AttackableItem target;

        public static void SetTarget(AttackableItem item)
        {
            target = item;
        }

        public static AttackableItem GetTarget()
        {
            return target;
        }

        public static Transform GetTargetTransform()
        {
            return target ? target.transform : null;
        }

        void Update()
        {
            title.text = target ? target.hname : "";
            hpBar.SetValue(target ? target.GetPercentHP() : 0);
            energyBar.SetValue(target is Spaceship ship && ship ? ship.GetPercentEnergy() : 0);
        }
    }
}
