/*
 * Resumes the game through PauseManager and closes the pause menu when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Welnolor.Stars
{
    public class ReventButton : HButton
    {
        public GameObject pauseMenu;

        public override void OnPointerClick(PointerEventData eventData)
        {
            PauseManager.Continue();
            pauseMenu.SetActive(false);
        }
    }
}
