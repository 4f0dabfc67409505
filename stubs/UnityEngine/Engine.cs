// Stand-in for the Unity engine: the player loop (messages, coroutines, destroys, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the player loop. Frame first runs queued destroys and advances the clock one step of
    /// 1/60 s. It then wakes active root trees and starts behaviours that are awake and enabled.
    /// Next it sends FixedUpdate, steps physics and resumes fixed-step coroutines. Then it starts
    /// again, sends Update, resumes the other coroutines, runs destroys and loads any pending
    /// scene. A coroutine runs to its first yield when started and resumes no sooner than the next
    /// frame.
    /// </summary>
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal long stamp;
        internal double until;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool inFrame;
        internal static long frameCount;
        internal static int exceptions;
        internal static string activeScene = "";
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Finds a message method by name on the class or a base class, at any access level.</summary>
        private static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (candidate.Name == name && candidate.GetParameters().Length <= 1)
                    {
                        m = candidate;
                        break;
                    }
            return methods[(type, name)] = m;
        }

        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static IEnumerable<MonoBehaviour> Behaviours(GameObject go)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb) yield return mb;
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in Behaviours(go)) Awake(mb);
            foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void OnDeactivate(GameObject go)
        {
            foreach (var c in coroutines)
                if (IsUnder(c.owner.transform, go.transform)) c.done = true;
        }

        /// <summary>Whether t is root or below it; destroyed objects still count.</summary>
        internal static bool IsUnder(Transform t, Transform root)
        {
            for (; !(t is null); t = t.parent)
                if (ReferenceEquals(t, root)) return true;
            return false;
        }

        private static bool Live(GameObject go) => !go.destroyed && go.activeInHierarchy;

        private static void Call(string name)
        {
            foreach (var go in objects.ToArray())
                foreach (var mb in Behaviours(go))
                    if (Live(go) && mb.enabled && mb.started && !mb.destroyed) Send(mb, name);
        }

        private static void StartPass()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var go in objects.ToArray())
                    foreach (var mb in Behaviours(go))
                        if (Live(go) && mb.awoken && mb.enabled && !mb.started)
                        {
                            mb.started = true;
                            any = true;
                            Send(mb, "Start");
                        }
            }
        }

        /// <summary>One frame of 1/60 s, in Unity's order; destroys asked for between frames come first.</summary>
        internal static void Frame()
        {
            DestroyPass();
            inFrame = true;
            frameCount++;
            Time.Advance();
            foreach (var go in objects.ToArray())
                if (!go.transform.parent) AwakeTree(go);
            StartPass();
            // FixedUpdate is sent exactly once per frame here, whereas Unity sends it zero or more
            // times per frame, depending on its fixed time step.
            Call("FixedUpdate");
            Physics2D.Step();
            Resume(true);
            StartPass();
            // No LateUpdate follows Update in this loop, and no OnEnable or OnDisable is sent,
            // unlike Unity, which sends all three.
            Call("Update");
            Resume(false);
            DestroyPass();
            inFrame = false;
            if (pendingScene != null) LoadNow();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines)
                if (c.owner == owner) c.done = true;
        }

        private static void Advance(Coroutine c)
        {
            try
            {
                if (c.done || !c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
                return;
            }
            c.wait = c.routine.Current;
            c.stamp = frameCount;
            if (c.wait is WaitForSeconds s) c.until = Time.scaledClock + s.seconds - 1e-6;
            if (c.wait is WaitForSecondsRealtime r) c.until = Time.realClock + r.seconds - 1e-6;
        }

        /// <summary>Nothing resumes in the frame it yielded in.</summary>
        private static bool Ready(Coroutine c, bool fixedStep)
        {
            if (c.stamp >= frameCount) return false;
            switch (c.wait)
            {
                case WaitForFixedUpdate _: return fixedStep;
                case WaitForSeconds _: return !fixedStep && Time.scaledClock >= c.until;
                case WaitForSecondsRealtime _: return !fixedStep && Time.realClock >= c.until;
                case Coroutine child: return !fixedStep && (child.done || !child.owner);
                case AsyncOperation op: return !fixedStep && op.isDone;
                default: return !fixedStep;
            }
        }

        private static void Resume(bool fixedStep)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (Ready(c, fixedStep)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void DestroyPass()
        {
            while (toDestroy.Count > 0)
            {
                var go = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (go.destroyed || go.isPrefab) continue;
                Physics2D.EndContacts(go);
                DestroyTree(go);
                go.transform.parent?.children.Remove(go.transform);
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (var mb in Behaviours(go))
                if (mb.awoken) Send(mb, "OnDestroy");
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            objects.Remove(go);
        }

        /// <summary>Unloads every scene object and runs the builder registered for the scene.</summary>
        internal static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in objects.ToArray())
                if (!go.destroyed && !go.isPrefab && go.transform.parent == null) DestroyTree(go);
            objects.RemoveAll(o => !o.isPrefab);
            toDestroy.Clear();
            coroutines.Clear();
            Physics2D.Clear();
            activeScene = name;
            if (pendingAsync != null) pendingAsync.isDone = true;
            pendingAsync = null;
            build();
        }
    }

    public static class Time
    {
        internal const float frame = 1f / 60;
        internal static double scaledClock, realClock;
        public static float timeScale = 1;
        /// <summary>
        /// Always 1/60 s scaled by timeScale in this stub, whereas Unity measures the real time the
        /// last frame took.
        /// </summary>
        public static float deltaTime => frame * timeScale;

        internal static void Advance()
        {
            scaledClock += deltaTime;
            realClock += frame;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        internal static void LogError(object message) => Console.WriteLine("Error: " + message);

        internal static void LogException(Exception e)
        {
            Engine.exceptions++;
            Console.WriteLine("Exception: " + e);
        }
    }
}
