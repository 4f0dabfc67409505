using UnityEngine;
using UnityEngine.UI;

namespace Welnolor.Stars
{
    /// <summary>
    /// Shows a value from 0 to 1 as the fill of its Image.
    /// </summary>
    public class HProgressBar : MonoBehaviour
    {
        public Image fill;

        public void SetValue(float value)
        {
            fill.fillAmount = Mathf.Clamp01(value);
        }
    }
}
