/*
 * Pauses the game and opens the pause menu when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class PauseButton : HButton
    {

        public GameObject pauseMenu;

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Does nothing while PauseManager.GetState() is true, so clicking again does not pause
            // a second time.
            if (PauseManager.GetState()) return;
            PauseManager.Pause();
            pauseMenu.SetActive(true);
        }

    }
}
