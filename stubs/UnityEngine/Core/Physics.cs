// Stand-in for the engine's physics, plainly: raycasts against box colliders, OnTriggerEnter/Exit when
// box colliders (one of them a trigger) start or stop overlapping, and 2D bodies that fall under gravity,
// come to rest on the colliders below them and then sleep. Nothing more.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_enabled = true;
        public bool enabled { get => m_enabled; set => m_enabled = value; }
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal bool Live => !destroyed && m_enabled && gameObject != null && gameObject.activeInHierarchy;

        internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) { hit = default; return false; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>The world box enclosing the collider's transformed box.</summary>
        public override Bounds bounds
        {
            get
            {
                var t = transform;
                Vector3 h = size * 0.5f;
                Vector3 mn = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), mx = -mn;
                for (int i = 0; i < 8; i++)
                {
                    var c = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z) + center;
                    var w = t.TransformPoint(c);
                    mn = Vector3.Min(mn, w); mx = Vector3.Max(mx, w);
                }
                return new Bounds((mn + mx) * 0.5f, mx - mn);
            }
        }

        internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var t = transform;
            // Into the box's local space (scaled box of `size` around `center`).
            Vector3 o = t.InverseTransformPoint(ray.origin) - center;
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            Vector3 h = size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < -h[i] || o[i] > h[i]) return false;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (tmax < 0) return false;
            // Here a ray that starts inside the box hits it at distance 0, whereas Unity's
            // raycasts do not detect colliders that contain the ray's origin.
            float tt = tmin >= 0 ? tmin : 0;
            if (tt > maxDistance) return false;
            var n = Vector3.zero;
            if (axis >= 0) { n[axis] = d[axis] > 0 ? -1 : 1; }
            hit = new RaycastHit { point = ray.origin + ray.direction * tt, distance = tt, normal = t.TransformDirection(n).normalized, collider = this };
            return true;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// Unity scales the radius by the largest absolute lossyScale axis, not by lossyScale.x.
        /// This class has no Raycast override, so raycasts never hit a SphereCollider in this stub.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2 * transform.lossyScale.x);
    }

    /// <summary>
    /// No step moves this body here, unlike a Unity Rigidbody, which is simulated under gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Rect WorldRect => new Rect((Vector2)transform.position + offset, Vector2.zero);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Rect WorldRect
        {
            get
            {
                var s = transform.lossyScale;
                var w = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y));
                var c = (Vector2)transform.TransformPoint(offset);
                return new Rect(c - w / 2, w);
            }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Rect WorldRect
        {
            get
            {
                // Unity scales the radius by the larger of the absolute x and y scales, but this
                // stub uses only x.
                float r = radius * Math.Abs(transform.lossyScale.x);
                var c = (Vector2)transform.TransformPoint(offset);
                return new Rect(c.x - r, c.y - r, 2 * r, 2 * r);
            }
        }
    }

    /// <summary>Falls under gravity, rests on the colliders below, then sleeps.</summary>
    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] internal bool sleeping;
        [NonSerialized] internal int restFrames;
        /// <summary>
        /// Setting velocity here leaves a sleeping body asleep, unlike Unity, where a nonzero
        /// velocity wakes it.
        /// </summary>
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        // A changed gravity wakes the body, as the engine does for a body put to sleep while it had none.
        public float gravityScale { get => m_gravityScale; set { if (value != m_gravityScale) { m_gravityScale = value; WakeUp(); } } }
        float m_gravityScale = 1f;
        public bool simulated { get; set; } = true;
        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;
        public bool freezeRotation { get; set; }
        public bool IsSleeping() => sleeping;
        public void Sleep() { sleeping = true; velocity = Vector2.zero; angularVelocity = 0; }
        public void WakeUp() { sleeping = false; restFrames = 0; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    }

    public struct LayerMask
    {
        static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Offscreen", "UiParticle" };
        public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName) is int i && i >= 0 && layerName.Length > 0 ? i : -1;
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            // q is ignored, so trigger colliders are hit even with QueryTriggerInteraction.Ignore,
            // unlike Unity.
            var all = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = default;
            if (all.Length == 0) return false;
            hitInfo = all[0];
            return true;
        }

        /// <summary>Hits on live colliders of the mask's layers, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var o in Engine.FindObjectsOfType(typeof(Collider)))
            {
                var c = (Collider)o;
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, maxDistance, out var hit)) hits.Add(hit);
            }
            // Unity does not order RaycastAll results, so this sorting belongs only to the stub.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        /// <summary>One physics step: 2D bodies, then the trigger pass.</summary>
        internal static void Step()
        {
            Step2D();
            TriggerPass();
        }

        static void TriggerPass()
        {
            // Unlike Unity, a pair here needs no Rigidbody to raise trigger messages. Overlap is
            // tested on world bounding boxes, and OnTriggerStay is never sent.
            var all = new List<Collider>();
            var triggers = new List<Collider>();
            foreach (var o in Engine.FindObjectsOfType(typeof(Collider)))
            {
                var c = (Collider)o;
                if (!c.Live) continue;
                all.Add(c);
                if (c.isTrigger) triggers.Add(c);
            }
            var now = new HashSet<(Collider, Collider)>();
            if (triggers.Count > 0)
            {
                var bounds = new Dictionary<Collider, Bounds>();
                foreach (var c in all) bounds[c] = c.bounds;
                foreach (var t in triggers)
                {
                    foreach (var c in all)
                    {
                        if (ReferenceEquals(c, t) || ReferenceEquals(c.gameObject, t.gameObject)) continue;
                        if (c.isTrigger && c.instanceId < t.instanceId) continue; // each trigger pair once
                        if (!bounds[t].Intersects(bounds[c])) continue;
                        var key = t.instanceId < c.instanceId ? (t, c) : (c, t);
                        now.Add(key);
                    }
                }
            }
            foreach (var pair in now)
                if (!touching.Contains(pair)) Notify(pair, "OnTriggerEnter");
            foreach (var pair in new List<(Collider, Collider)>(touching))
                if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live) Notify(pair, "OnTriggerExit");
            touching.Clear();
            foreach (var p in now) touching.Add(p);
        }

        static void Notify((Collider a, Collider b) pair, string message)
        {
            Send(pair.a, pair.b, message);
            Send(pair.b, pair.a, message);
        }

        static void Send(Collider to, Collider other, string message)
        {
            if (!to.Live || !other.Live) return;
            foreach (var c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Engine.Send(mb, message, other);
        }

        static void Step2D()
        {
            var bodies = new List<Rigidbody2D>();
            foreach (var o in Engine.FindObjectsOfType(typeof(Rigidbody2D)))
            {
                var rb = (Rigidbody2D)o;
                if (rb.simulated && rb.bodyType == RigidbodyType2D.Dynamic && !rb.sleeping) bodies.Add(rb);
            }
            if (bodies.Count == 0) return;
            var colliders = new List<Collider2D>();
            foreach (var o in Engine.FindObjectsOfType(typeof(Collider2D)))
            {
                var c = (Collider2D)o;
                if (c.enabled && !c.isTrigger) colliders.Add(c);
            }
            bodies.Sort((a, b) => a.transform.position.y.CompareTo(b.transform.position.y));
            // Bodies step by deltaTime here, not by Unity's fixed timestep. They only land on the
            // tops of colliders below them, never collide sideways or upward, and never rotate.
            float dt = Time.deltaTime;
            if (dt <= 0) return;
            foreach (var rb in bodies)
            {
                var v = rb.velocity + Physics2D.gravity * rb.gravityScale * dt;
                var own = rb.GetComponentsInChildren<Collider2D>();
                var t = rb.transform;
                Vector2 move = v * dt;
                float landY = float.NegativeInfinity;
                foreach (var oc in own)
                {
                    var r = oc.WorldRect;
                    foreach (var c in colliders)
                    {
                        if (Array.IndexOf(own, c) >= 0) continue;
                        var cr = c.WorldRect;
                        if (r.xMax <= cr.xMin || r.xMin >= cr.xMax) continue;
                        // Something below whose top lies between the bottom now and the bottom after the move.
                        if (move.y <= 0 && cr.yMax <= r.yMin + 1e-4f && cr.yMax >= r.yMin + move.y)
                            landY = Math.Max(landY, cr.yMax - r.yMin);
                    }
                }
                if (landY > float.NegativeInfinity)
                {
                    t.position = t.position + new Vector3(move.x, landY, 0);
                    rb.velocity = Vector2.zero;
                    if (++rb.restFrames >= 30) rb.Sleep();
                }
                else
                {
                    t.position = t.position + (Vector3)move;
                    rb.velocity = v;
                    if (move.sqrMagnitude < 1e-12f) { if (++rb.restFrames >= 30) rb.Sleep(); }
                    else rb.restFrames = 0;
                }
            }
        }
    }
}
