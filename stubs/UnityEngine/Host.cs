// Stand-in for the Unity engine: the host side, the part the Unity player plays (used by example/ and tests/).
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The PlayerPrefs file in the working folder.</summary>
        public const string SaveFile = "PlayerPrefs.txt";

        public static string ActiveScene => Engine.activeScene;

        /// <summary>Exceptions logged from messages and coroutines.</summary>
        public static int Exceptions => Engine.exceptions;

        public static float Seconds => (float)Time.scaledClock;

        /// <summary>Whether a finger is on the screen.</summary>
        public static bool Touching
        {
            set
            {
                if (value && !Input.touching) Input.touchFrame = Engine.frameCount + 1;
                Input.touching = value;
            }
        }

        /// <summary>Registers the builder that makes a scene's objects, as its scene file would.</summary>
        public static void AddScene(string name, Action build) => Engine.scenes[name] = build;

        public static void Load(string name) => SceneManager.LoadScene(name);

        /// <summary>Takes a GameObject out of the scene: a prefab, sent no messages.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            Unlist(go);
            return go;
        }

        private static void Unlist(GameObject go)
        {
            Engine.objects.Remove(go);
            foreach (var child in go.transform.children) Unlist(child.gameObject);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        public static void Run(float seconds) => Step((int)Math.Round(seconds * 60));

        /// <summary>Steps until the condition holds, at most the given game seconds; true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (int i = 0; i < seconds * 60; i++)
            {
                if (condition()) return true;
                Engine.Frame();
            }
            return condition();
        }

        /// <summary>Sends OnApplicationQuit, then writes PlayerPrefs.</summary>
        public static void Quit()
        {
            foreach (var go in Engine.objects.ToArray())
                foreach (var mb in Engine.Behaviours(go))
                    if (go.activeInHierarchy && mb.awoken) Engine.Send(mb, "OnApplicationQuit");
            PlayerPrefs.Write();
        }

        /// <summary>Ends every scene object and forgets every coroutine, asset and the time; PlayerPrefs are read again at next use.</summary>
        public static void Reset()
        {
            foreach (var go in Engine.objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            Engine.objects.Clear();
            Engine.toDestroy.Clear();
            Engine.coroutines.Clear();
            Engine.scenes.Clear();
            Engine.pendingScene = null;
            Engine.pendingAsync = null;
            Engine.activeScene = "";
            Engine.exceptions = 0;
            Resources.assets.Clear();
            Physics2D.Clear();
            PlayerPrefs.Unload();
            Time.timeScale = 1;
            Time.scaledClock = Time.realClock = 0;
            Input.touching = false;
        }
    }
}
