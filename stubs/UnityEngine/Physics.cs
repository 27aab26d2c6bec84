// Stand-in for the game engine's 2D physics (UnityEngine, version-4 API), not the engine: box-shaped colliders,
// bodies moved in small sub-steps, bounces, and the collision and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1, angularDrag;

        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
        protected abstract Vector2 Size { get; }
        /// <summary>
        /// This is a box of Size times scale that ignores rotation and offset, and a circle is
        /// treated as its bounding square, unlike Unity's round collider.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(Size, Vector3.Abs(transform.localScale)));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        protected override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Vector2 Size => new Vector2(2 * radius, 2 * radius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public ContactPoint2D[] contacts;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public struct LayerMask
    {
        /// <summary>The project's layer names, set by the start.</summary>
        public static readonly string[] names = new string[32];
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly bool[,] ignored = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) =>
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1) =>
            OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Engine.Scene<Collider2D>().Where(c => (layerMask >> c.gameObject.layer & 1) != 0 && Near(c.bounds, point, radius)).ToArray();

        static bool Near(Bounds b, Vector2 p, float radius)
        {
            float dx = Math.Max(Math.Max(b.min.x - p.x, p.x - b.max.x), 0), dy = Math.Max(Math.Max(b.min.y - p.y, p.y - b.max.y), 0);
            return dx * dx + dy * dy <= radius * radius;
        }

        /// <summary>Moves every body, then sends the messages of the contacts that began in this step.</summary>
        internal static void Step()
        {
            // Mass, drag and rotation play no part here: gravity adds to each velocity, the body
            // moves in sub-steps of at most 0.1 units, and only the moving body is pushed out of
            // what it hits.
            float dt = Time.deltaTime;
            var colliders = Engine.Scene<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D a, Collider2D b, Vector2 point)>();
            foreach (var body in Engine.Scene<Rigidbody2D>())
            {
                body.velocity += gravity * (body.gravityScale * dt);
                var own = body.collider2D;
                int steps = Math.Max(1, (int)Math.Ceiling(body.velocity.magnitude * dt / 0.1f));
                for (int i = 0; i < steps; i++)
                {
                    body.transform.position += (Vector3)(body.velocity * (dt / steps));
                    if (own)
                        foreach (var other in colliders) Meet(body, own, other, now, begun);
                }
            }
            touching = now;
            // Only the enter messages exist here; Unity also sends Stay and Exit messages while
            // and after colliders touch.
            foreach (var (a, b, point) in begun)
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", Hit(b, point));
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", Hit(a, point));
                }
        }

        static Collision2D Hit(Collider2D c, Vector2 point) =>
            new Collision2D { gameObject = c.gameObject, contacts = new[] { new ContactPoint2D { point = point } } };

        static void Meet(Rigidbody2D body, Collider2D own, Collider2D other, HashSet<(Collider2D, Collider2D)> now,
            List<(Collider2D, Collider2D, Vector2)> begun)
        {
            if (other.gameObject == own.gameObject || ignored[own.gameObject.layer, other.gameObject.layer]) return;
            Bounds a = own.bounds, b = other.bounds;
            float left = Math.Max(a.min.x, b.min.x), bottom = Math.Max(a.min.y, b.min.y);
            float ox = Math.Min(a.max.x, b.max.x) - left, oy = Math.Min(a.max.y, b.max.y) - bottom;
            if (ox < -0.01f || oy < -0.01f) return;
            if (now.Add((own, other)) && now.Add((other, own)) && !touching.Contains((own, other)))
                begun.Add((own, other, new Vector2(left + Math.Max(ox, 0) / 2, bottom + Math.Max(oy, 0) / 2)));
            if (own.isTrigger || other.isTrigger || ox <= 0 || oy <= 0) return;

            // Out of the solid collider along the shorter overlap; the speed on that axis bounces.
            float bounce = Math.Max(own.sharedMaterial?.bounciness ?? 0, other.sharedMaterial?.bounciness ?? 0);
            Vector3 p = body.transform.position;
            Vector2 v = body.velocity;
            if (ox < oy)
            {
                float side = a.center.x < b.center.x ? -1 : 1;
                p.x += side * ox;
                if (v.x * side < 0) v.x *= -bounce;
            }
            else
            {
                float side = a.center.y < b.center.y ? -1 : 1;
                p.y += side * oy;
                if (v.y * side < 0) v.y *= -bounce;
            }
            body.transform.position = p;
            body.velocity = v;
        }
    }
}
