// Stand-in for the Unity engine: plain sphere physics, rays and the navigation agent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every collider is a sphere of radius around its transform.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;

        internal Transform root
        {
            get
            {
                Transform top = transform;
                while (top.parent != null)
                {
                    top = top.parent;
                }
                return top;
            }
        }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody>() != null)
                    {
                        return t.GetComponent<Rigidbody>();
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A box collider is the same sphere here, with no size, unlike Unity's box.
    /// </summary>
    public class BoxCollider : Collider
    {
    }

    public class SphereCollider : Collider
    {
    }

    /// <summary>Moves by its velocity each frame, falls under gravity and stops on the ground at y = 0.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            float scale = mode == ForceMode.Force || mode == ForceMode.Impulse ? 1f / mass : 1f;
            velocity = velocity + force * scale * (mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.deltaTime : 1f);
        }

        internal void Step()
        {
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                velocity.y -= 9.81f * Time.deltaTime;
            }
            Vector3 move = velocity * Time.deltaTime;
            // Only the position flags are read; the rotation flags do nothing, since bodies never
            // turn here as they do in Unity.
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) move.x = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) move.y = 0f;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) move.z = 0f;
            Vector3 next = transform.position + move;
            if (useGravity && next.y < 0f)
            {
                next.y = 0f;
                velocity.y = 0f;
            }
            transform.position = next;
        }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;

        public GameObject gameObject { get { return collider.gameObject; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Moves the bodies, then sends OnTriggerEnter or OnCollisionEnter to both sides of each pair that
        /// starts to overlap, and OnTriggerExit to both sides of each trigger pair that parts.
        /// </summary>
        internal static void Step()
        {
            Engine.Live<Rigidbody>().ForEach(body => body.Step());
            List<Collider> colliders = Engine.Live<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.root != b.root && (a.attachedRigidbody != null || b.attachedRigidbody != null)
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", Hit(a, b));
                    Send(b, "OnCollisionEnter", Hit(b, a));
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)).ToList())
            {
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider receiver, string message, object argument)
        {
            if (receiver != null && receiver.gameObject.activeInHierarchy)
            {
                Engine.Message(receiver.gameObject, message, argument);
            }
        }

        /// <summary>What the receiver meets: the other collider, touched on its surface.</summary>
        static Collision Hit(Collider receiver, Collider other)
        {
            Vector3 normal = (receiver.transform.position - other.transform.position).normalized;
            ContactPoint contact = new ContactPoint { point = other.transform.position + normal * other.radius, normal = normal };
            return new Collision { collider = other, contacts = new[] { contact } };
        }

        /// <summary>The nearest solid collider along the ray, skipping any that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            direction = direction.normalized;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                Vector3 toCenter = collider.transform.position - origin;
                float along = Vector3.Dot(toCenter, direction);
                float missSquared = Vector3.Dot(toCenter, toCenter) - along * along;
                float radiusSquared = collider.radius * collider.radius;
                // Triggers are always skipped here, while Unity's Raycast hits triggers by
                // default.
                if (!collider.enabled || collider.isTrigger || toCenter.magnitude <= collider.radius || along < 0f || missSquared > radiusSquared)
                {
                    continue;
                }
                float distance = along - (float)System.Math.Sqrt(radiusSquared - missSquared);
                if (!found || distance < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = collider, point = origin + direction * distance, distance = distance };
                    found = true;
                }
            }
            return found;
        }
    }

    /// <summary>Drives its object straight at the destination on the ground, facing it.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination;
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = Flat(target - transform.position).magnitude > stoppingDistance;
            return true;
        }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        void Update()
        {
            if (!hasPath)
            {
                return;
            }
            Vector3 way = Flat(destination - transform.position);
            float step = Mathf.Clamp(way.magnitude - stoppingDistance, 0f, speed * Time.deltaTime);
            // The agent turns at once and moves at full speed, with none of the acceleration or
            // angular speed limits of Unity's agent.
            transform.rotation = Quaternion.LookRotation(way);
            transform.position = transform.position + way.normalized * step;
            hasPath = way.magnitude - step > stoppingDistance + 1e-3f;
        }
    }
}
