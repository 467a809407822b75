// Stand-in for the Unity engine's 2D physics (UnityEngine), enough for the paddle game: bodies of
// mass 1 with no gravity, circle and axis-aligned box colliders, triggers and bouncing contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal Vector2 force;
        internal bool asleep;
        public Vector2 velocity;
        public float mass = 1;
        public bool isKinematic;

        public void AddForce(Vector2 f)
        {
            if (isKinematic) return;
            force += f;
            asleep = false;
        }

        public void Sleep() { asleep = true; velocity = force = Vector2.zero; }
        public void WakeUp() => asleep = false;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 Center => (Vector2)transform.position + offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float Radius => radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal Vector2 Half => new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders => World.objects.Where(g => g.activeInHierarchy && !g.isAsset)
            .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders.FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && Push(c, point, radius, out _) >= 0);

        // How deep a circle reaches into c (negative when apart), and the way out of it.
        static float Push(Collider2D c, Vector2 p, float r, out Vector2 normal)
        {
            if (c is CircleCollider2D circle)
            {
                Vector2 d = p - c.Center;
                normal = d.magnitude > 1e-4f ? d.normalized : Vector2.up;
                return r + circle.Radius - d.magnitude;
            }
            Vector2 h = ((BoxCollider2D)c).Half, o = p - c.Center;
            var near = new Vector2(Mathf.Clamp(o.x, -h.x, h.x), Mathf.Clamp(o.y, -h.y, h.y));
            if ((o - near).magnitude > 1e-4f)
            {
                normal = (o - near).normalized;
                return r - (o - near).magnitude;
            }
            bool side = h.x - Mathf.Abs(o.x) < h.y - Mathf.Abs(o.y);
            normal = side ? new Vector2(Mathf.Sign(o.x), 0) : new Vector2(0, Mathf.Sign(o.y));
            return r + (side ? h.x - Mathf.Abs(o.x) : h.y - Mathf.Abs(o.y));
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders.ToList();
            foreach (Rigidbody2D body in World.objects.Where(g => g.activeInHierarchy && !g.isAsset)
                         .Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
            {
                if (body.asleep || !body.gameObject.activeInHierarchy) continue;
                body.velocity += body.force / body.mass * dt;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * dt);
                if (body.isKinematic) continue;
                // Only the circle colliders of a moving body are tested here, against every other
                // collider. Unity also collides boxes with each other and sends Stay and Exit
                // messages, which this stub never sends.
                foreach (CircleCollider2D mine in body.gameObject.components.OfType<CircleCollider2D>().Where(c => c.enabled))
                    foreach (Collider2D other in all)
                    {
                        if (other.gameObject == body.gameObject || !mine.gameObject.activeInHierarchy) continue;
                        float depth = Push(other, mine.Center, mine.Radius, out Vector2 n);
                        var pair = (mine, other);
                        if (depth < 0) { contacts.Remove(pair); continue; }
                        if (!contacts.Add(pair)) continue;
                        if (mine.isTrigger || other.isTrigger)
                        {
                            World.SendAll(body.gameObject, "OnTriggerEnter2D", other);
                            World.SendAll(other.gameObject, "OnTriggerEnter2D", mine);
                            continue;
                        }
                        Rigidbody2D otherBody = other.GetComponent<Rigidbody2D>();
                        // Two dynamic bodies pass through each other here without any message,
                        // unlike Unity, which resolves and reports their contact.
                        if (otherBody && !otherBody.isKinematic) continue;
                        body.transform.position += (Vector3)(n * depth);
                        // The velocity's part along the normal is always mirrored, giving a
                        // perfect bounce. In Unity the bounce follows the physics material, which
                        // by default gives none.
                        if (Vector2.Dot(body.velocity, n) < 0) body.velocity -= n * (2 * Vector2.Dot(body.velocity, n));
                        contacts.Remove(pair);
                        World.SendAll(body.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other });
                        World.SendAll(other.gameObject, "OnCollisionEnter2D", new Collision2D { collider = mine });
                    }
            }
        }
    }
}
