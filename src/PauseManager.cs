/*
 * Static registry for pausing: objects register for an id, Pause and Continue switch
 * Time.timeScale between 0 and 1, and SafeDestory destroys an object after a delay and drops its
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Welnolor.Stars
{
    public class PauseManager : MonoBehaviour
    {
        private static PauseManager manager;

        private static Dictionary<int, IPauseable> pauseList;
        private static int _index;
        private static bool isPaused;

        /// <summary>
        /// Resets all static state, so Register and SafeDestory work only after this component has
        /// woken in the scene.
        /// </summary>
        private void Awake()
        {
            pauseList = new Dictionary<int, IPauseable>();
            manager = this;
            _index = 0;
            isPaused = false;
        }

        public static int Register(IPauseable self)
        {
            // IDs only ever increase and are never reused; SafeDestory removes the entry.
            pauseList.Add(_index, self);
            _index++;
            return _index - 1;
        }

        /// <summary>
        /// Runs the delay on the manager instance, so the countdown continues even after the
        /// object's own coroutines stop.
        /// </summary>
        public static void SafeDestory(int id, GameObject obj, float time)
        {
            manager.StartCoroutine(Del(id, obj, time));
        }

        public static void Pause()
        {
            isPaused = true;
            Time.timeScale = 0;
        }

        public static void Continue()
        {
            isPaused = false;
            Time.timeScale = 1;
        }

        private static IEnumerator Del(int id, GameObject obj, float time)
        {
            // Counts down using Time.deltaTime, which is 0 while Time.timeScale is 0, so a pending
            // destruction waits while the game is paused.
            for (float i = time; i > 0; i -= Time.deltaTime)
                yield return 0;
            pauseList.Remove(id);
            Destroy(obj);
        }

        public static bool GetState()
        {
            return isPaused;
        }
    }
}
