// Stand-in of the Unity engine (UnityEngine): plain box physics (gravity, landing on a solid top, trigger and collision messages).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's rigidbodies and box colliders with a once-a-frame step that tests overlap
    /// on x and y only, ignoring z. Falling bodies land on solid tops but are never blocked
    /// sideways. Only enter messages and trigger exits are sent.
    /// </summary>
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        internal Collider ground;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal Bounds last;
        internal bool hasLast;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        public override Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public sealed class Collision
    {
        public readonly GameObject gameObject;

        internal Collision(GameObject other) { gameObject = other; }
    }

    /// <summary>One step a frame: bodies move by their velocity, land on solid tops, and overlaps send messages.</summary>
    internal static class PhysicsStep
    {
        const float gravity = -9.81f;
        static Dictionary<long, Collider[]> contacts = new Dictionary<long, Collider[]>();

        internal static void Reset() { contacts = new Dictionary<long, Collider[]>(); }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
        }

        internal static void Step()
        {
            List<Collider> colliders = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject gameObject in Engine.objects.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    continue;
                }
                Collider collider = gameObject.GetComponent<Collider>();
                if (collider != null && collider.enabled)
                {
                    colliders.Add(collider);
                    if (!collider.hasLast)
                    {
                        collider.last = collider.bounds;
                        collider.hasLast = true;
                    }
                }
                Rigidbody body = gameObject.GetComponent<Rigidbody>();
                // Kinematic bodies are left out, so a kinematic body that meets only static
                // triggers raises no messages, unlike Unity.
                if (body != null && !body.isKinematic)
                {
                    bodies.Add(body);
                }
            }

            foreach (Rigidbody body in bodies)
            {
                Move(body, body.GetComponent<Collider>(), colliders);
            }

            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            foreach (Rigidbody body in bodies)
            {
                Collider own = body.GetComponent<Collider>();
                if (own == null || !own.enabled)
                {
                    continue;
                }
                foreach (Collider other in colliders)
                {
                    long key = own.id < other.id ? ((long)own.id << 32) | (uint)other.id : ((long)other.id << 32) | (uint)own.id;
                    if (other == own || now.ContainsKey(key) || !Overlap(own.bounds, other.bounds))
                    {
                        continue;
                    }
                    now[key] = new Collider[] { own, other };
                    if (contacts.ContainsKey(key))
                    {
                        continue;
                    }
                    if (own.isTrigger || other.isTrigger)
                    {
                        Engine.Send(own.gameObject, "OnTriggerEnter", other);
                        Engine.Send(other.gameObject, "OnTriggerEnter", own);
                    }
                    else
                    {
                        Engine.Send(own.gameObject, "OnCollisionEnter", new Collision(other.gameObject));
                        Engine.Send(other.gameObject, "OnCollisionEnter", new Collision(own.gameObject));
                    }
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in contacts)
            {
                Collider a = pair.Value[0], b = pair.Value[1];
                // No OnCollisionExit or stay message is ever sent, though Unity sends them.
                if (!now.ContainsKey(pair.Key) && a && b && (a.isTrigger || b.isTrigger))
                {
                    Engine.Send(a.gameObject, "OnTriggerExit", b);
                    Engine.Send(b.gameObject, "OnTriggerExit", a);
                }
            }
            contacts = now;

            foreach (Collider collider in colliders)
            {
                collider.last = collider.bounds;
            }
        }

        /// <summary>
        /// Carries a body with what it stands on, applies gravity and velocity, and sets a falling body
        /// on the top of a solid collider that it was not below in the last frame.
        /// </summary>
        static void Move(Rigidbody body, Collider own, List<Collider> colliders)
        {
            Transform transform = body.transform;
            if (body.ground && body.ground.enabled && body.ground.gameObject.activeInHierarchy)
            {
                transform.position = transform.position + (body.ground.bounds.center - body.ground.last.center);
            }
            body.ground = null;
            float previousBottom = own != null ? own.bounds.min.y : transform.position.y;
            if (body.useGravity)
            {
                body.velocity.y += gravity * Time.deltaTime;
            }
            transform.position = transform.position + body.velocity * Time.deltaTime;
            if (own == null || !own.enabled || own.isTrigger || body.velocity.y > 0)
            {
                return;
            }
            Bounds mine = own.bounds;
            foreach (Collider other in colliders)
            {
                Bounds theirs = other.bounds;
                float top = theirs.max.y;
                if (other == own || other.isTrigger || mine.min.x > theirs.max.x || theirs.min.x > mine.max.x
                    || previousBottom < System.Math.Min(top, other.last.max.y) - 1e-4f || mine.min.y > top)
                {
                    continue;
                }
                transform.position = transform.position + new Vector3(0, top - mine.min.y, 0);
                body.velocity.y = 0;
                body.ground = other;
                return;
            }
        }
    }
}
