/*
 * Opens and closes the settings panel. Start registers the static instance and then hides the
 * panel. Show refreshes every row, and Hide saves the game.
 */
using UnityEngine;

namespace Welnolor.Stars
{
    public class SettingPanel : MonoBehaviour
    {
        public static SettingPanel current;

        void Start()
        {
            // Set in Start, so current is only assigned if the panel starts active.
            current = this;
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);

            Transform content = transform.Find("Content");

            for (int i = 0; i < content.childCount; i++)
            {
                // Calls OnShow on each direct child of "Content" that has a SettingObject;
                // children without one are skipped.
                content.GetChild(i).GetComponent<SettingObject>()?.OnShow();
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            SaveManager.SaveGame();
        }
    }
}
