/*
 * Returns to the main menu. A click resumes the game through PauseManager, plays the canvas
 * darkening clip and loads the MainMenu scene once that clip's length has passed.
 */
using Welnolor.Stars;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Welnolor.Stars
{
    public class HomeButton : HButton
    {
        public override void OnPointerClick(PointerEventData eventData)
        {
            PauseManager.Continue();
            MainUI.GetAnimation().Play("Canva_Dark");
            StartCoroutine(_Dark());
        }

        System.Collections.IEnumerator _Dark()
        {
            yield return new WaitForSeconds(MainUI.GetAnimation()["Canva_Dark"].length);
            SceneManager.LoadScene("MainMenu");
        }
    }
}
