/*
 * Runs a loading screen. It plays an appear animation and loads Global.nextScene in the background
 * without activating it. Each fixed tick adds a small random step to a progress bar. Once the bar
 * reaches 1, a disappear animation plays, and only then may the new scene activate.
 */
using System.Collections;
using UnityEngine;

namespace Welnolor.Stars {
    public class LoadSceneManager : MonoBehaviour {
        public HProgressBar bar;
        public Animation switchAni;

        private AsyncOperation operation;
        private float i = 0;

        private void Start() {
            switchAni.Play("Scene_Appear");
            StartCoroutine(Run());
        }

        private IEnumerator Run() {
            operation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Global.nextScene);
            operation.allowSceneActivation = false;
            yield return operation;
        }

        private IEnumerator Change() {
            switchAni.Play("Scene_Disappear");
            yield return new WaitForSeconds(switchAni["Scene_Disappear"].length);
            operation.allowSceneActivation = true;
        }

        /// <summary>
        /// Guards the transition so Change starts only once, although i keeps growing past 1.
        /// </summary>
        bool flag = true;
        private void FixedUpdate() {
            bar.SetValue(i);

            // Steps average 0.0025, so the bar fills in about 400 fixed ticks whatever the real
            // load progress.
            i += Random.Range(0f, 0.005f);
            if (i >= 1 && flag) {
                flag = false;
                StartCoroutine(Change());
            }
        }
    }
}
