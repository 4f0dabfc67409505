/*
 * Base type for rows in the settings panel, which calls OnShow on each row when it opens.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class SettingObject : MonoBehaviour
    {
        public virtual void OnShow()
        {

        }
    }
}
