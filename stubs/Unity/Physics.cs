// Stand-in for the Unity engine: 3D physics reduced to what the game needs. Each fixed step integrates
// Rigidbodies (forces, impulses, gravity, linear drag), keeps dynamic spheres out of static non-trigger
// boxes (floor, walls) and sends OnTriggerEnter/OnTriggerExit(Collider) to both objects when an overlap
// involving a trigger begins or ends.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        internal Vector3 acceleration;   // from Force/Acceleration, applied over the next step
        internal Vector3 velocityChange; // from Impulse/VelocityChange, applied at the next step

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Acceleration: acceleration += force; break;
                case ForceMode.Impulse: velocityChange += force / mass; break;
                case ForceMode.VelocityChange: velocityChange += force; break;
            }
        }
    }

    public class Collider : Component
    {
        bool enabledField = true;
        public bool enabled { get => enabledField; set => enabledField = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>(true);
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        /// <summary>
        /// The center offset is added as it is, so the transform's rotation and scale don't move
        /// it; Unity places the center with the transform's rotation and scale.
        /// </summary>
        internal Vector3 WorldCenter => transform.position + center;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(WorldCenter, Vector3.one * (2 * WorldRadius));
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            // The box stays axis-aligned with its center offset unscaled, so rotation is ignored;
            // Unity's bounds enclose the rotated and scaled box.
            get { var s = transform.lossyScale; return new Bounds(transform.position + center, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z))); }
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void ResetState() => touching = new HashSet<(Collider, Collider)>();

        static bool Live(Component c) => !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy;

        /// <summary>One fixed step (called by Engine.Frame after FixedUpdate).</summary>
        internal static void Step(float dt)
        {
            var bodies = Engine.AllComponents.OfType<Rigidbody>().Where(Live).ToArray();
            foreach (var rb in bodies)
            {
                if (rb.isKinematic) { rb.acceleration = rb.velocityChange = Vector3.zero; continue; }
                var a = rb.acceleration + (rb.useGravity ? gravity : Vector3.zero);
                rb.velocity = (rb.velocity + rb.velocityChange + a * dt) * Mathf.Clamp01(1f - rb.drag * dt);
                rb.acceleration = rb.velocityChange = Vector3.zero;
                rb.transform.position += rb.velocity * dt;
            }

            var colliders = Engine.AllComponents.OfType<Collider>().Where(c => c.enabled && Live(c)).ToArray();
            var walls = colliders.OfType<BoxCollider>().Where(b => !b.isTrigger && b.attachedRigidbody == null).ToArray();
            // Only non-kinematic spheres are pushed out of static solid boxes here, and no
            // OnCollision messages are sent; Unity resolves contacts between every shape pair and
            // sends OnCollisionEnter, OnCollisionStay and OnCollisionExit.
            foreach (var s in colliders.OfType<SphereCollider>())
            {
                var rb = s.attachedRigidbody;
                if (s.isTrigger || rb == null || rb.isKinematic) continue;
                foreach (var w in walls) PushOut(s, rb, w.bounds);
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var a = colliders[i]; var b = colliders[j];
                    // A pair needs no Rigidbody here, unlike Unity, which reports a trigger
                    // contact only when at least one of the two colliders has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
                }
            var before = touching;
            touching = now;
            foreach (var p in now)
                if (!before.Contains(p)) Send(p.Item1, p.Item2, "OnTriggerEnter");
            foreach (var p in before)
                if (!now.Contains(p) && !p.Item1.destroyed && !p.Item2.destroyed) Send(p.Item1, p.Item2, "OnTriggerExit");
        }

        static void Send(Collider a, Collider b, string message)
        {
            foreach (var mb in a.gameObject.GetComponents<MonoBehaviour>())
                if (!a.destroyed && !b.destroyed) Engine.CallMessage(mb, message, b);
            foreach (var mb in b.gameObject.GetComponents<MonoBehaviour>())
                if (!a.destroyed && !b.destroyed) Engine.CallMessage(mb, message, a);
        }

        static Vector3 Closest(Vector3 p, Bounds box) => Vector3.Max(box.min, Vector3.Min(box.max, p));

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return (sa.WorldCenter - sb.WorldCenter).magnitude < sa.WorldRadius + sb.WorldRadius;
            if (a is SphereCollider s1) return (s1.WorldCenter - Closest(s1.WorldCenter, b.bounds)).magnitude < s1.WorldRadius;
            if (b is SphereCollider s2) return (s2.WorldCenter - Closest(s2.WorldCenter, a.bounds)).magnitude < s2.WorldRadius;
            var ba = a.bounds; var bb = b.bounds;
            return ba.min.x < bb.max.x && ba.max.x > bb.min.x && ba.min.y < bb.max.y && ba.max.y > bb.min.y && ba.min.z < bb.max.z && ba.max.z > bb.min.z;
        }

        /// <summary>Moves a dynamic sphere out of a static box and drops its velocity into the box.</summary>
        static void PushOut(SphereCollider s, Rigidbody rb, Bounds box)
        {
            Vector3 c = s.WorldCenter;
            float r = s.WorldRadius;
            Vector3 q = Closest(c, box);
            Vector3 d = c - q;
            float dist = d.magnitude;
            Vector3 normal;
            float depth;
            if (dist > 1e-6f)
            {
                if (dist >= r) return;
                normal = d / dist;
                depth = r - dist;
            }
            else
            {
                // Center inside the box: leave through the nearest face.
                normal = Vector3.zero; depth = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float toMin = c[i] - box.min[i] + r, toMax = box.max[i] - c[i] + r;
                    if (toMin < depth) { depth = toMin; normal = Vector3.zero; normal[i] = -1; }
                    if (toMax < depth) { depth = toMax; normal = Vector3.zero; normal[i] = 1; }
                }
            }
            rb.transform.position += normal * depth;
            float vn = Vector3.Dot(rb.velocity, normal);
            if (vn < 0) rb.velocity -= normal * vn;
        }
    }
}
