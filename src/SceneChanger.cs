/*
 * Plays a fade-out animation, stores the requested scene in Global.nextScene, then loads the
 * intermediate "LoadScene" after the animation length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Welnolor.Stars
{
    public class SceneChanger : MonoBehaviour
    {
        public string target;
        public Animation switchAni;

        public void Change()
        {
            Global.nextScene = target;
            StartCoroutine(Run());
        }

        private IEnumerator Run()
        {
            switchAni.Play("Scene_Disappear");
            yield return new WaitForSeconds(switchAni["Scene_Disappear"].length);
            SceneManager.LoadScene("LoadScene");
        }
    }
}
