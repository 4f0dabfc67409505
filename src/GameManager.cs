/*
 * Caps the frame rate, resets the EnemyWay slots and runs AfterDeath. AfterDeath waits for the
 * player to die, fades the screen, holds a paused pause and reloads the Spawn scene.
 */
using Welnolor.Stars;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welnolor.Stars
{
    public class GameManager : MonoBehaviour
    {

        void Start()
        {
            Application.targetFrameRate = 60;
            StartCoroutine(AfterDeath());
            EnemyWay.Init();
        }

        System.Collections.IEnumerator AfterDeath(){
            while (Player.current.hp > 0){
                yield return 0;
            }
            EnemyWay.ReleaseAll();
            // Scaled wait for the ship's destroy animation plus one second; the later waits use
            // real time, which ignores Time.timeScale.
            yield return new WaitForSeconds(Player.current.ani["Spaceship_Destory"].length + 1f);
            MainUI.current.HideHUD();
            Animation dark = MainUI.GetAnimation();
            dark.Play("Canva_Dark");
            yield return new WaitForSecondsRealtime(dark["Canva_Dark"].length);
            MainUI.current.HideHUD();
            PauseManager.Pause();
            yield return new WaitForSecondsRealtime(2);
            PauseManager.Continue();
            SceneManager.LoadScene("Spawn");
        }

    }
}
