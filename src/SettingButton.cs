/*
 * Moves from the pause menu to the settings panel by hiding the menu and calling
 * SettingPanel.Show.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class SettingButton : HButton
    {
        public GameObject pauseMenu;

        public override void OnPointerClick(PointerEventData eventData)
        {
            pauseMenu.SetActive(false);
            SettingPanel.current.Show();
        }

    }
}
