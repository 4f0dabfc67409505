// Stand-in for the Unity engine: placeholder components and assets; nothing is drawn or played.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AnimationState
    {
        /// <summary>Clips are absent, so every clip lasts 0 s.</summary>
        public float length => 0;
    }

    public class Animation : Behaviour
    {
        private string playing;

        public AnimationState this[string clip] => new AnimationState();
        public void Play(string clip) => playing = clip;
        public void Stop() => playing = null;

        /// <summary>Host side: whether the clip was the last one played and not stopped.</summary>
        public bool IsPlaying(string clip) => playing == clip;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Component
    {
        public Color startColor = Color.white, endColor = Color.white;
        /// <summary>Nothing is drawn, so the points are not kept.</summary>
        public void SetPosition(int index, Vector3 position) { }
    }

    public class RenderTexture : Object
    {
        public int width { get; }
        public int height { get; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public RenderTexture targetTexture;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
        public void Stop() { }
    }

    public enum TouchPhase { Began, Stationary }

    public struct Touch { public TouchPhase phase; }

    public static class Input
    {
        internal static bool touching;
        internal static long touchFrame = -1;

        static bool TouchBegins => Engine.frameCount == touchFrame;

        /// <summary>The host's one touch: Began in the frame in which it begins, Stationary after.</summary>
        public static Touch[] touches => touching
            ? new[] { new Touch { phase = TouchBegins ? TouchPhase.Began : TouchPhase.Stationary } }
            : new Touch[0];

        /// <summary>Button 0 goes down in the frame in which the host's touch begins, as Unity turns a touch into the mouse.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && TouchBegins;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host side: registers an asset; a GameObject becomes a prefab, outside the scene.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) Host.Prefab(go);
            assets[path] = asset;
        }

        /// <summary>The registered asset, else a blank placeholder for missing art and sound, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset)) return asset as T;
            if (typeof(T) == typeof(Sprite)) return (T)(assets[path] = new Sprite { name = path });
            if (typeof(T) == typeof(AudioClip)) return (T)(assets[path] = new AudioClip { name = path });
            return null;
        }
    }

    /// <summary>Kept in memory, read from a file in the working folder at first use, written at quit.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(Host.SaveFile))
                    foreach (var line in File.ReadAllLines(Host.SaveFile))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }

        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        internal static void Write()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(Host.SaveFile, lines);
        }

        internal static void Unload() => values = null;
    }
}
