// Stand-in for UnityEngine: physics (colliders, bodies, rays). There is no physics world: queries hit nothing, and a
// character controller stands on the ground, the plane y = 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Collide = 2 }
    public enum CollisionDetectionMode { Discrete = 0, ContinuousDynamic = 2 }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Every query here reports no hit and fills nothing, whatever colliders exist; Unity tests
        /// them against the physics scene.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => false;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => 0;
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { hitInfo = default(RaycastHit); return false; }
        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => new RaycastHit[0];
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers) => false;
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask = DefaultRaycastLayers) => false;
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1) => new Collider[0];

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            // These pairs, and the layer pairs below, are recorded but never read, because no
            // contact is ever computed here.
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>The world box of the collider's own shape.</summary>
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one));
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default(RaycastHit); return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// Rotation is ignored: the box is the scaled size, not the axis-aligned box that encloses
        /// the rotated one, as in Unity.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size));
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public float height { get; set; } = 2f;
    }

    public class MeshCollider : Collider { }

    /// <summary>Moves its transform by what it is asked (nothing blocks it: there are no other colliders).</summary>
    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        [field: NonSerialized] public Vector3 velocity { get; private set; }
        [field: NonSerialized] public bool isGrounded { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            // The ground is the plane y = 0: a move down from above it stops on it.
            Vector3 from = transform.position, to = from + motion;
            // Grounding comes only from crossing the plane y = 0 downward. For example, from y =
            // 0.5 a move of -1 ends at -0.5, sets isGrounded and is clamped to y = 0. A later move
            // with motion.y = 0 clears isGrounded again.
            isGrounded = motion.y < 0f && from.y >= 0f && to.y <= 0f;
            if (isGrounded) to.y = 0f;
            transform.position = to;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? (to - from) / dt : Vector3.zero;
            // This is None even on landing, where Unity would report a collision below.
            return CollisionFlags.None;
        }
    }

    [Flags] public enum CollisionFlags { None = 0 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Nothing moves the body by velocity or gravity here; Unity's physics step moves every
        /// non-kinematic body.
        /// </summary>
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool detectCollisions { get; set; } = true;
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void MovePosition(Vector3 position) => transform.position = position;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            if (isKinematic) return;
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (dist > explosionRadius) return;
            // The force goes straight into velocity, with no mass or time step; Unity's default
            // ForceMode.Force divides it by mass. A radius of 0 here reaches only a body at the
            // exact centre, because of the check above, while Unity then applies the full force at
            // any distance.
            float f = explosionForce * (explosionRadius > 0f ? 1f - dist / explosionRadius : 1f);
            velocity += (dist > 0f ? d / dist : Vector3.up) * f;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct Ray
    {
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } }
    }

    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public float GetDistanceToPoint(Vector3 p) => Vector3.Dot(normal, p) + distance;
    }

    [Serializable]
    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 center { get; set; }
        public Vector3 extents { get; set; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;

        public bool Contains(Vector3 p)
        {
            Vector3 a = min, b = max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
        public void Encapsulate(Vector3 p) => SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p));
        public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
    }

    public class Collision
    {
        public Collider collider { get; set; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; set; }
        public Vector3 normal { get; set; }
        public Vector3 moveDirection { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes (left, right, bottom, top, near, far) of a camera's view, facing inwards.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera cam)
        {
            Transform t = cam.transform;
            Vector3 p = t.position, f = t.forward;
            Vector3 c00 = cam.ViewportToWorldPoint(new Vector3(0, 0, 1)), c11 = cam.ViewportToWorldPoint(new Vector3(1, 1, 1));
            Vector3 c01 = cam.ViewportToWorldPoint(new Vector3(0, 1, 1)), c10 = cam.ViewportToWorldPoint(new Vector3(1, 0, 1));
            Plane Side(Vector3 a, Vector3 b) { Vector3 n = Vector3.Cross(b - p, a - p); return new Plane(n, p); }
            return new[]
            {
                Side(c00, c01), Side(c11, c10), Side(c10, c00), Side(c01, c11),
                new Plane(f, p + f * cam.nearClipPlane), new Plane(-f, p + f * cam.farClipPlane)
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (var pl in planes)
            {
                Vector3 n = pl.normal, e = bounds.extents;
                float r = e.x * Mathf.Abs(n.x) + e.y * Mathf.Abs(n.y) + e.z * Mathf.Abs(n.z);
                if (pl.GetDistanceToPoint(bounds.center) + r < 0f) return false;
            }
            return true;
        }
    }
}
