// Stand-in for the Unity engine's 2D physics: the step that moves the bodies, stops them at solid colliders and sends the contact messages; ray casts; layer masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// Gravity is a fixed internal value in this stub, unlike Unity, where Physics2D.gravity is
        /// a public property that scripts can set.
        /// </summary>
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static Dictionary<(int, int, bool), Contact> contacts = new Dictionary<(int, int, bool), Contact>();

        record Contact(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb, bool trigger);

        internal static void Add(Component c)
        {
            if (c is Rigidbody2D body) bodies.Add(body);
            else colliders.Add((Collider2D)c);
            Engine.PhysicsStep = Step;
        }

        /// <summary>The project's layer collision matrix, which the host sets: colliders on these layers pass through each other.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            var key = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
            if (ignore) ignoredLayers.Add(key);
            else ignoredLayers.Remove(key);
        }

        static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && Engine.IsLive(c.gameObject);

        static Collider2D[] LiveColliders() => colliders.Where(c => c.enabled && Live(c)).ToArray();

        static void Step(float dt)
        {
            bodies.RemoveAll(b => !Engine.IsLive(b.gameObject));
            colliders.RemoveAll(c => !Engine.IsLive(c.gameObject));
            foreach (Rigidbody2D body in bodies.Where(Live).ToArray()) body.Move(dt);

            Collider2D[] live = LiveColliders();
            Rigidbody2D[] owners = live.Select(c => c.GetComponentInParent<Rigidbody2D>()).ToArray();
            var now = new Dictionary<(int, int, bool), Contact>();
            for (int i = 0; i < live.Length; i++)
            {
                for (int j = i + 1; j < live.Length; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = owners[i], rb = owners[j];
                    if (ra == rb || ignoredLayers.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)))) continue;
                    // Every collider is tested as its axis-aligned bounds here, unlike Unity,
                    // which tests the collider's actual circle, polygon or edge shape.
                    Bounds ba = a.bounds, bb = b.bounds;
                    float ox = Math.Min(ba.max.x, bb.max.x) - Math.Max(ba.min.x, bb.min.x);
                    float oy = Math.Min(ba.max.y, bb.max.y) - Math.Max(ba.min.y, bb.min.y);
                    if (ox < -1e-4f || oy < -1e-4f) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && ox > 0 && oy > 0)
                    {
                        // Out along the smaller overlap, shared when both sides move.
                        float share = ra != null && rb != null ? 0.5f : 1f;
                        Vector2 push = ox < oy ? new Vector2(ba.center.x < bb.center.x ? -ox : ox, 0) : new Vector2(0, ba.center.y < bb.center.y ? -oy : oy);
                        if (ra != null) ra.Push(push * share);
                        if (rb != null) rb.Push(push * -share);
                    }
                    now[(Math.Min(a.id, b.id), Math.Max(a.id, b.id), trigger)] = new Contact(a, ra, b, rb, trigger);
                }
            }

            Dictionary<(int, int, bool), Contact> before = contacts;
            contacts = now;
            // A solid pair gets OnCollisionEnter2D once and then nothing until it parts, unlike
            // Unity, which also sends OnCollisionStay2D on every step the colliders stay in
            // contact.
            foreach (var pair in now)
            {
                bool had = before.Remove(pair.Key);
                if (pair.Value.trigger) Message(pair.Value, had ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                else if (!had) Message(pair.Value, "OnCollisionEnter2D");
            }
            foreach (Contact c in before.Values) Message(c, c.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D");
        }

        /// <summary>To the scripts of both colliders' objects, and of their bodies' objects when a collider sits on a child.</summary>
        static void Message(Contact c, string name)
        {
            Deliver(c.a, c.ra, c.b, name, c.trigger);
            Deliver(c.b, c.rb, c.a, name, c.trigger);
        }

        static void Deliver(Collider2D to, Rigidbody2D body, Collider2D other, string name, bool trigger)
        {
            object arg = trigger ? other : new Collision2D { gameObject = other.gameObject };
            IEnumerable<Component> targets = to.gameObject.components;
            if (body != null && body.gameObject != to.gameObject) targets = targets.Concat(body.gameObject.components);
            foreach (MonoBehaviour m in targets.OfType<MonoBehaviour>().ToArray())
            {
                if (Live(m)) Engine.Send(m, name, arg);
            }
        }

        /// <summary>Every live collider the ray crosses (triggers too) whose object's layer is in the mask, nearest first.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in LiveColliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Bounds b = c.bounds;
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far))
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = near, point = origin + d * near });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D collider;
        internal float distance;

        public Vector2 point { get; internal set; }
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        // The project's layers: the engine's own below 8, then the game's.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Enemies", "DeadBody" };
        int m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
    }
}
