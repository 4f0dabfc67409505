/*
 * Goes back from settings to the pause menu; hiding the panel also saves the game.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class SettingCloseButton : HButton
    {
        public GameObject pauseMenu;

        public override void OnPointerClick(PointerEventData eventData)
        {
            pauseMenu.SetActive(true);
            SettingPanel.current.Hide();
        }
    }
}
