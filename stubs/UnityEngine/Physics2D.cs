// Stand-in for the Unity engine (not the engine): 2D colliders as plain shapes, point/circle queries, bodies moved by velocity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Bounds bounds { get { return Box(); } }
        public Rigidbody2D attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var b = t.GetComponent<Rigidbody2D>(); if (b != null) return b; } return null; }
        }
        internal virtual bool Contains(Vector2 point) { return false; }
        internal virtual Bounds Box() { return new Bounds(transform.TransformPoint(offset), Vector3.zero); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>Fits the box to the object's sprite, as when added to a sprite in the editor.</summary>
        internal override void OnAdded()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr == null || sr.sprite == null) return;
            Bounds b = sr.sprite.bounds;
            size = b.size; offset = b.center;
        }

        internal override bool Contains(Vector2 point)
        {
            Vector3 s = transform.lossyScale;
            if (s.x == 0 || s.y == 0) return false;
            Vector3 p = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z));
            return Mathf.Abs(p.x - offset.x) <= size.x / 2f && Mathf.Abs(p.y - offset.y) <= size.y / 2f;
        }

        internal override Bounds Box()
        {
            var b = new Bounds(transform.TransformPoint(offset - size / 2f), Vector3.zero);
            b.Encapsulate(transform.TransformPoint(offset + size / 2f));
            b.Encapsulate(transform.TransformPoint(new Vector2(offset.x - size.x / 2f, offset.y + size.y / 2f)));
            b.Encapsulate(transform.TransformPoint(new Vector2(offset.x + size.x / 2f, offset.y - size.y / 2f)));
            return b;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override void OnAdded()
        {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            if (sr == null || sr.sprite == null) return;
            Bounds b = sr.sprite.bounds;
            radius = Mathf.Max(b.extents.x, b.extents.y); offset = b.center;
        }

        private float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
        internal override bool Contains(Vector2 point) { return ((Vector2)transform.TransformPoint(offset) - point).sqrMagnitude <= WorldRadius * WorldRadius; }
        internal override Bounds Box() { float d = 2f * WorldRadius; return new Bounds(transform.TransformPoint(offset), new Vector3(d, d, 0f)); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        /// <summary>A force over one physics step of 0.02 s.</summary>
        public void AddForce(Vector2 force) { velocity += force / mass * 0.02f; }
    }

    /// <summary>
    /// Empty here: unlike Unity's Collision2D, it carries no collider, contacts or relative
    /// velocity.
    /// </summary>
    public class Collision2D { }

    public static class Physics2D
    {
        private static readonly Vector2 gravity = new Vector2(0f, -9.81f);
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        private static IEnumerable<Collider2D> Live()
        {
            return PlayerLoop.components.OfType<Collider2D>().Where(c => c.enabled && c && c.gameObject.activeInHierarchy);
        }

        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPointAll(point).FirstOrDefault(); }
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Live().Where(c => c.Contains(point)).OrderBy(c => c.transform.position.z).ToArray();
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Live().Where(c => c is CircleCollider2D circle
                    ? ((Vector2)circle.bounds.center - point).magnitude <= radius + circle.bounds.extents.x
                    : c.bounds.SqrDistance(new Vector3(point.x, point.y, c.bounds.center.z)) <= radius * radius)
                .OrderBy(c => c.transform.position.z).ToArray();
        }

        /// <summary>Moves the bodies and sends enter/stay/exit messages for overlapping collider boxes.</summary>
        internal static void Step(float dt)
        {
            var bodies = PlayerLoop.components.OfType<Rigidbody2D>().Where(b => b && b.gameObject.activeInHierarchy).ToList();
            if (bodies.Count == 0 && contacts.Count == 0) return;
            foreach (Rigidbody2D b in bodies)
            {
                b.velocity += gravity * b.gravityScale * dt;
                // Bodies only move by velocity and gravity, and no collision response is computed,
                // so solid colliders pass through each other, unlike Unity.
                b.transform.position += (Vector3)(b.velocity * dt);
            }
            var all = Live().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in bodies.SelectMany(b => b.GetComponentsInChildren<Collider2D>()).Where(all.Contains))
                foreach (Collider2D o in all)
                    if (o.attachedRigidbody != a.attachedRigidbody && !now.Contains((o, a)) && a.bounds.Intersects(o.bounds)) now.Add((a, o));
            foreach (var pair in now) Send(pair, contacts.Contains(pair) || contacts.Contains((pair.Item2, pair.Item1)) ? "Stay2D" : "Enter2D");
            foreach (var pair in contacts) if (!now.Contains(pair) && !now.Contains((pair.Item2, pair.Item1))) Send(pair, "Exit2D");
            contacts = now;
        }

        private static void Send((Collider2D, Collider2D) pair, string phase)
        {
            bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
            Message(pair.Item1, pair.Item2, trigger, phase);
            Message(pair.Item2, pair.Item1, trigger, phase);
        }

        private static void Message(Collider2D self, Collider2D other, bool trigger, string phase)
        {
            if (!self) return;
            object arg = trigger ? (object)other : new Collision2D();
            foreach (MonoBehaviour mb in self.GetComponents<MonoBehaviour>())
                if (mb.enabled) PlayerLoop.Call(mb, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }

        internal static void Reset() { contacts.Clear(); }
    }
}
