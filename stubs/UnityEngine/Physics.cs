// Stand-in for Unity's physics (Rigidbody, colliders, Physics), plain: colliders are boxes or spheres in their
// object's transform (a capsule and a mesh as their box); raycasts return the nearest hit; a Rigidbody integrates
// velocity, forces and gravity each fixed step, and its path is tested against the other colliders: triggers get
// OnTriggerEnter/Exit, solids OnCollisionEnter, and the body stops at the contact and bounces. No rotation dynamics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    /// <summary>
    /// Only the all-axis masks are named; Unity also has FreezePositionX/Y/Z and
    /// FreezeRotationX/Y/Z, whose bits these values combine.
    /// </summary>
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        // Unity's default: slower contacts than this do not bounce.
        const float BounceThreshold = 2f, DefaultBounciness = 0.5f, Skin = 0.001f;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

        // The nearest hit among the enabled colliders of active objects on the mask's layers.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            direction = direction.normalized;
            foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
                if (c.Cast(origin, direction, maxDistance, 0f, out float d, out Vector3 n) && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { point = origin + direction * d, normal = n, distance = d, collider = c };
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders()
        {
            return EngineLoop.FindAll(typeof(Collider), false).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        // One fixed step of a body along its velocity: the nearest solid on the path stops it and it bounces;
        // the triggers it crosses or ends in are entered, those it left are exited.
        internal static void Move(Rigidbody body, float dt)
        {
            Collider own = body.GetComponent<Collider>();
            Vector3 delta = body.velocity * dt;
            if (own == null || !own.enabled || !body.detectCollisions) { body.transform.position += delta; return; }
            float length = delta.magnitude, r = own.Radius();
            Vector3 from = own.transform.TransformPoint(own.Center), dir = length > 0f ? delta / length : Vector3.zero;
            HashSet<Collider> before = body.touching;
            List<Collider> others = Colliders().Where(c => c.gameObject != body.gameObject).ToList();
            HashSet<Collider> inside = new HashSet<Collider>();
            Dictionary<Collider, Collision> touching = new Dictionary<Collider, Collision>();
            // A solid stops the body at its contact; the rest of the step slides along it.
            for (int pass = 0; pass < 3 && length > 0f; pass++)
            {
                Collider solid = null;
                float travel = length;
                Vector3 normal = Vector3.zero;
                foreach (Collider c in others.Where(c => !c.isTrigger && !own.isTrigger))
                    if (c.Cast(from, dir, travel, r, out float d, out Vector3 n)) { solid = c; travel = d; normal = n; }
                if (solid != null) travel = Math.Max(0f, travel - Skin);
                body.transform.position += dir * travel;
                Vector3 end = from + dir * travel;
                foreach (Collider c in others.Where(c => (c.isTrigger || own.isTrigger) && (c.Cast(from, dir, travel, r, out float _, out Vector3 _) || c.Contains(end, r))))
                    inside.Add(c);
                if (solid == null) break;
                if (!touching.ContainsKey(solid)) touching[solid] = Contact(body, own, solid, normal, end - normal * r);
                Vector3 rest = dir * (length - travel);
                rest -= Vector3.Dot(rest, normal) * normal;
                from = end;
                length = rest.magnitude;
                dir = length > 0f ? rest / length : Vector3.zero;
            }
            foreach (Collider c in others.Where(c => (c.isTrigger || own.isTrigger) && c.Contains(from, r))) inside.Add(c);
            List<Collider> entered = inside.Where(c => !body.inside.Contains(c)).ToList();
            List<Collider> left = body.inside.Where(c => c && c.enabled && !inside.Contains(c)).ToList();
            body.inside = inside;
            body.touching = new HashSet<Collider>(touching.Keys);
            // Only OnCollisionEnter, OnTriggerEnter and OnTriggerExit are sent; Unity also sends
            // OnCollisionStay, OnCollisionExit and OnTriggerStay.
            foreach (Collision c in touching.Values.Where(c => !before.Contains(c.collider)))
            {
                body.gameObject.SendMessage("OnCollisionEnter", c);
                c.collider.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = own, relativeVelocity = -c.relativeVelocity,
                    contacts = new[] { new ContactPoint { point = c.contacts[0].point, normal = -c.contacts[0].normal } } });
            }
            foreach (Collider c in entered) { body.gameObject.SendMessage("OnTriggerEnter", c); c.gameObject.SendMessage("OnTriggerEnter", own); }
            foreach (Collider c in left) { body.gameObject.SendMessage("OnTriggerExit", c); c.gameObject.SendMessage("OnTriggerExit", own); }
        }

        // The body's velocity into the solid is reversed, scaled by the bounciness; a slow contact does not bounce.
        static Collision Contact(Rigidbody body, Collider own, Collider solid, Vector3 normal, Vector3 point)
        {
            Rigidbody other = solid.attachedRigidbody;
            Collision collision = new Collision { collider = solid, relativeVelocity = body.velocity - (other != null ? other.velocity : Vector3.zero),
                contacts = new[] { new ContactPoint { point = point, normal = normal } } };
            Vector3 into = Vector3.Dot(body.velocity, normal) * normal;
            // Takes the larger of the two bouncinesses; Unity's default combine mode averages
            // them.
            float bounce = Math.Max(Bounciness(own), Bounciness(solid));
            body.velocity -= into + (into.magnitude < BounceThreshold ? Vector3.zero : into * (bounce < 0f ? DefaultBounciness : bounce));
            return collision;
        }

        // A collider's material bounciness, or -1 when it has none.
        static float Bounciness(Collider c)
        {
            PhysicMaterial m = c.material ?? c.sharedMaterial;
            return m != null ? m.bounciness : -1f;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.GetComponent<Rigidbody>(); } }
    }

    public class PhysicMaterial : Object
    {
        [field: SerializeField] public float bounciness { get; set; }
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
    }

    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }
        [field: SerializeField] public PhysicMaterial material { get; set; }
        [field: SerializeField] public PhysicMaterial sharedMaterial { get; set; }
        /// <summary>
        /// Looks only on this object; Unity's attachedRigidbody also finds a Rigidbody on a parent.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

        // The collider's shape in its transform: a box (center, size), unless a sphere says otherwise.
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.one; } }
        internal virtual bool IsSphere { get { return false; } }
        Vector3 Scale { get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }

        // The radius of a moving body's collider: a sphere's, or a box's smallest half side.
        internal float Radius()
        {
            Vector3 s = Vector3.Scale(Size, Scale) * 0.5f;
            return IsSphere ? Size.x * 0.5f * Math.Max(Scale.x, Math.Max(Scale.y, Scale.z)) : Math.Min(s.x, Math.Min(s.y, s.z));
        }

        // Where a sphere of radius r moving from origin along dir first touches this collider within max (a ray
        // when r is 0); a path starting inside touches nothing.
        internal bool Cast(Vector3 origin, Vector3 dir, float max, float r, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            if (IsSphere)
            {
                Vector3 c = transform.TransformPoint(Center), to = origin - c;
                float radius = Radius() + r;
                float b = Vector3.Dot(to, dir), q = to.sqrMagnitude - radius * radius, disc = b * b - q;
                if (q <= 0f || disc < 0f) return false;
                distance = -b - MathF.Sqrt(disc);
                normal = (origin + dir * distance - c).normalized;
                return distance >= 0f && distance <= max;
            }
            Vector3 o = transform.InverseTransformPoint(origin) - Center, d = transform.InverseTransformPoint(origin + dir) - transform.InverseTransformPoint(origin);
            float[] po = { o.x, o.y, o.z }, pd = { d.x, d.y, d.z }, half = { Size.x * 0.5f + r / Scale.x, Size.y * 0.5f + r / Scale.y, Size.z * 0.5f + r / Scale.z };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(pd[i]) < 1e-9f) { if (Math.Abs(po[i]) > half[i]) return false; continue; }
                float t1 = (-half[i] - po[i]) / pd[i], t2 = (half[i] - po[i]) / pd[i];
                if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); axis = i; }
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (axis < 0 || enter > exit || enter < 0f || enter > max) return false;
            Vector3 local = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
            distance = enter;
            normal = transform.rotation * (pd[axis] > 0f ? -local : local);
            return true;
        }

        // Whether a sphere of radius r at point overlaps this collider.
        internal bool Contains(Vector3 point, float r)
        {
            if (IsSphere) return (point - transform.TransformPoint(Center)).magnitude <= Radius() + r;
            Vector3 p = transform.InverseTransformPoint(point) - Center;
            return Math.Abs(p.x) <= Size.x * 0.5f + r / Scale.x && Math.Abs(p.y) <= Size.y * 0.5f + r / Scale.y && Math.Abs(p.z) <= Size.z * 0.5f + r / Scale.z;
        }
    }
    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }
    public class SphereCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return Vector3.one * radius * 2f; } }
        internal override bool IsSphere { get { return true; } }
    }
    public class CapsuleCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        [field: SerializeField] public float height { get; set; } = 2f;
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
    }
    // Its mesh's bounds: a unit box in its transform.
    public class MeshCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get { return collider?.gameObject; } }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider?.transform; } }
        public Rigidbody rigidbody { get { return collider?.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
    }

    public struct ContactPoint
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
    }

    public class Rigidbody : Component
    {
        Vector3 force;
        internal HashSet<Collider> inside = new HashSet<Collider>(), touching = new HashSet<Collider>();
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        [field: SerializeField] public float mass { get; set; } = 1f;
        [field: SerializeField] public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        [field: SerializeField] public bool useGravity { get; set; } = true;
        [field: SerializeField] public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public bool detectCollisions { get; set; } = true;
        [field: SerializeField] public RigidbodyConstraints constraints { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Acceleration: force += f * mass; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }
        /// <summary>
        /// Adds torque / mass at once, with no time step or inertia tensor; Unity's default
        /// ForceMode.Force applies torque through the inertia tensor over the step.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass; }
        /// <summary>
        /// Teleports at once; in Unity, MovePosition moves the body during the next physics step,
        /// and an interpolated kinematic body moves smoothly.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }

        internal void Integrate(float dt)
        {
            if (showing && transform.position == shown) transform.position = stepTo;
            showing = false;
            // Only FreezeAll stops the body; FreezePosition alone does not, unlike Unity. A
            // kinematic body returns before Move, so it raises no trigger messages of its own
            // here, while in Unity a kinematic body still gets them.
            if (isKinematic || constraints == RigidbodyConstraints.FreezeAll) { force = Vector3.zero; return; }
            Vector3 acceleration = force / mass + (useGravity ? Physics.gravity : Vector3.zero);
            velocity = (velocity + acceleration * dt) * Math.Max(0f, 1f - drag * dt);
            force = Vector3.zero;
            stepFrom = transform.position;
            Physics.Move(this, dt);
            stepTo = transform.position;
        }

        // Interpolate: between fixed steps the frame shows the body where it is at the frame's time, one step behind.
        Vector3 stepFrom, stepTo, shown;
        bool showing;
        internal void Interpolate(float alpha)
        {
            // Only Interpolate is handled; Extrapolate behaves as None here, while Unity predicts
            // the pose from the velocity.
            if (interpolation != RigidbodyInterpolation.Interpolate || isKinematic || transform.position != (showing ? shown : stepTo)) return;
            shown = Vector3.Lerp(stepFrom, stepTo, alpha);
            transform.position = shown;
            showing = true;
        }
    }
}
