// Stand-in for the game engine's 2D physics: bodies under gravity, box colliders, contact messages, overlap and ray queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1f;
        public float mass = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
        internal virtual (Vector2 min, Vector2 max) Bounds() { var p = transform.position; return (p, p); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
        /// <summary>
        /// This is the axis-aligned box around the rotated collider: a 1 by 1 box turned 45 degrees
        /// gives half extents of about 0.71. Contacts and queries here use that box, whereas Unity
        /// collides the rotated box shape itself.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Bounds()
        {
            Vector3 c = transform.TransformPoint(offset), s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            float angle = transform.rotation.eulerAngles.z * (float)Math.PI / 180f;
            float cos = Math.Abs((float)Math.Cos(angle)), sin = Math.Abs((float)Math.Sin(angle));
            float hx = cos * half.x + sin * half.y, hy = sin * half.x + cos * half.y;
            return (new Vector2(c.x - hx, c.y - hy), new Vector2(c.x + hx, c.y + hy));
        }
    }

    public class HingeJoint2D : Behaviour { }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Touch = 0.001f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

        /// <summary>The project's layer collision matrix: colliders on these two layers never touch.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }

        internal static void Reset() => contacts = new HashSet<(Collider2D, Collider2D)>();

        static bool Live(Collider2D c) => c && c.enabled && !c.pendingDestroy && c.gameObject.InWorld && c.gameObject.activeInHierarchy && !c.gameObject.pendingDestroy;
        static List<Collider2D> LiveColliders() => Host.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(Live).ToList();
        static bool Moving(Rigidbody2D b) => b != null && b.bodyType != RigidbodyType2D.Static;
        static bool Overlap((Vector2 min, Vector2 max) a, (Vector2 min, Vector2 max) b, float margin) =>
            a.min.x <= b.max.x + margin && a.max.x >= b.min.x - margin && a.min.y <= b.max.y + margin && a.max.y >= b.min.y - margin;

        /// <summary>
        /// Unlike Unity's solver, this step never blocks horizontal motion and leaves mass unused.
        /// It stops only a Dynamic body moving along gravity, against the top of a non-trigger
        /// collider (or its bottom, when the pull is upward). That collider must not sit on a
        /// Dynamic body.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = LiveColliders();
            List<Rigidbody2D> attached = colliders.Select(c => c.attachedRigidbody).ToList();
            foreach (Rigidbody2D body in Host.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                if (body.bodyType == RigidbodyType2D.Static) continue;
                if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += new Vector3(body.velocity.x * dt, 0);
                float dy = body.velocity.y * dt;
                float pull = gravity.y * body.gravityScale;
                if (body.bodyType == RigidbodyType2D.Dynamic && pull != 0 && Math.Sign(dy) == Math.Sign(pull))
                {
                    bool hit = false;
                    for (int i = 0; i < colliders.Count; i++)
                    {
                        if (colliders[i].isTrigger || attached[i] != body) continue;
                        var a = colliders[i].Bounds();
                        for (int j = 0; j < colliders.Count; j++)
                        {
                            if (colliders[j].isTrigger || attached[j] == body || (attached[j] != null && attached[j].bodyType == RigidbodyType2D.Dynamic)) continue;
                            var b = colliders[j].Bounds();
                            if (a.min.x >= b.max.x - Touch || a.max.x <= b.min.x + Touch) continue;
                            if (pull < 0 && a.min.y >= b.max.y - 0.05f && a.min.y + dy < b.max.y) { dy = Math.Max(dy, b.max.y - a.min.y); hit = true; }
                            if (pull > 0 && a.max.y <= b.min.y + 0.05f && a.max.y + dy > b.min.y) { dy = Math.Min(dy, b.min.y - a.max.y); hit = true; }
                        }
                    }
                    if (hit) body.velocity = new Vector2(body.velocity.x, 0);
                }
                body.transform.position += new Vector3(0, dy);
            }
            FindContacts(colliders, attached);
        }

        /// <summary>The colliders' set and bodies do not change while bodies move, only their bounds.</summary>
        static void FindContacts(List<Collider2D> colliders, List<Rigidbody2D> attached)
        {
            var bounds = colliders.Select(c => c.Bounds()).ToList();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (!Moving(attached[i]) && !Moving(attached[j])) continue;
                    if (attached[i] != null && attached[i] == attached[j]) continue;
                    if (ignoredLayers.Contains((colliders[i].gameObject.layer, colliders[j].gameObject.layer))) continue;
                    if (Overlap(bounds[i], bounds[j], Touch)) now.Add((colliders[i], colliders[j]));
                }
            var previous = contacts;
            contacts = new HashSet<(Collider2D, Collider2D)>();
            foreach (var pair in now)
            {
                if (!Live(pair.Item1) || !Live(pair.Item2)) continue;
                bool stay = previous.Contains(pair);
                contacts.Add(pair);
                Dispatch(pair.Item1, pair.Item2, stay ? "Stay" : "Enter");
            }
            foreach (var pair in previous)
                if (!contacts.Contains(pair)) Dispatch(pair.Item1, pair.Item2, "Exit");
        }

        static void Dispatch(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (phase != "Exit" && (!Live(a) || !Live(b))) return;
                if (self.destroyed) continue;
                var targets = new List<GameObject> { self.gameObject };
                var body = self.attachedRigidbody;
                if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
                object arg = trigger ? other : (object)new Collision2D { collider = other };
                string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
                foreach (GameObject target in targets)
                    foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
                        if (mb.enabledNotified) Host.Send(mb, message, arg);
            }
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var (min, max) = c.Bounds();
                float dx = Math.Max(min.x - point.x, Math.Max(0, point.x - max.x));
                float dy = Math.Max(min.y - point.y, Math.Max(0, point.y - max.y));
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        /// <summary>
        /// Every live collider is tested whatever its layer, while Unity's two-argument Raycast
        /// leaves out the Ignore Raycast layer.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D best = default;
            float bestT = float.MaxValue;
            foreach (Collider2D c in LiveColliders())
            {
                var (min, max) = c.Bounds();
                float t0 = 0, t1 = float.MaxValue;
                if (!Slab(origin.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(origin.y, d.y, min.y, max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = new RaycastHit2D { collider = c, point = origin + d * t0 }; }
            }
            return best;
        }
        static bool Slab(float o, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float a = (min - o) / d, b = (max - o) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
            return t0 <= t1;
        }
    }
}
