// Stand-in for the Unity engine: circle colliders, contacts and the 2D queries the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual float Radius => 0;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider.transform;
        internal float distance;
    }

    public static class LayerMask
    {
        private static readonly List<string> names = new List<string>
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null
        };

        /// <summary>Unity's built-in names at 0-5; any other name takes the next free layer from 8.</summary>
        public static int NameToLayer(string name)
        {
            // Unlike Unity, where a name that is not a defined layer gives -1, this stub appends
            // any unknown name and returns its new index. The first such name therefore gets 8,
            // and GetMask always sets a bit for it.
            int i = names.IndexOf(name);
            if (i >= 0) return i;
            names.Add(name);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                var body = go.GetComponent<Rigidbody2D>();
                if (body != null && !body.simulated) continue;
                foreach (var c in go.components)
                    if (c is Collider2D col && col.enabled) list.Add(col);
            }
            return list;
        }

        private static bool Overlap(Collider2D a, Collider2D b) =>
            Vector2.Distance(a.transform.position, b.transform.position) <= a.Radius + b.Radius;

        private static void Message(Collider2D to, string name, object arg)
        {
            foreach (var mb in Engine.Behaviours(to.gameObject))
                if (!mb.destroyed) Engine.Send(mb, name, arg);
        }

        private static void Pair(Collider2D a, Collider2D b, string name)
        {
            Message(a, name, b);
            Message(b, name, a);
        }

        /// <summary>One physics step: trigger enters and exits, and collision stays.</summary>
        internal static void Step()
        {
            // Unity also sends OnTriggerStay2D, OnCollisionEnter2D and OnCollisionExit2D, but this
            // stub sends none of them. It sends only trigger enters and exits, worked out from the
            // remembered pair set, plus a collision stay for each overlapping pair of solid
            // circles.
            var live = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)) continue;
                    if (a.isTrigger || b.isTrigger) now.Add((a, b));
                    else
                    {
                        Message(a, "OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
                        Message(b, "OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            foreach (var p in new List<(Collider2D, Collider2D)>(triggers))
                if (!now.Contains(p) && triggers.Remove(p)) Pair(p.Item1, p.Item2, "OnTriggerExit2D");
            foreach (var p in now)
                if (triggers.Add(p)) Pair(p.Item1, p.Item2, "OnTriggerEnter2D");
        }

        /// <summary>A destroyed object's trigger contacts end, and both sides are told.</summary>
        internal static void EndContacts(GameObject go)
        {
            foreach (var p in new List<(Collider2D, Collider2D)>(triggers))
                if (Engine.IsUnder(p.Item1.transform, go.transform) || Engine.IsUnder(p.Item2.transform, go.transform))
                {
                    triggers.Remove(p);
                    Pair(p.Item1, p.Item2, "OnTriggerExit2D");
                }
        }

        internal static void Clear() => triggers.Clear();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Colliders().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 &&
                Vector2.Distance(c.transform.position, point) <= radius + c.Radius).ToArray();

        /// <summary>Hits along the ray, nearest first; the point is where the ray meets the circle.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hits = new List<RaycastHit2D>();
            Vector2 d = direction.normalized;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 m = origin - (Vector2)c.transform.position;
                float b = m.x * d.x + m.y * d.y, q = m.sqrMagnitude - c.Radius * c.Radius;
                float disc = b * b - q;
                if (disc < 0) continue;
                float t = q <= 0 ? 0 : -b - (float)Math.Sqrt(disc);
                if (t < 0 || t > distance) continue;
                hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, distance = t });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }
    }
}
