// Stand-in of the Unity engine, written for this game: colliders as boxes in the world (their
// world bounds), ray casts against them, the trigger and collision messages raised when two of
// them start, keep and stop overlapping, and rigid bodies that fall and keep their velocity
// (nothing bounces off anything).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        [field: SerializeField] public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>The box the collider takes in its object's own space; false when it has no shape.</summary>
        internal virtual bool GetLocalBox(out Bounds box)
        {
            box = default(Bounds);
            return false;
        }

        /// <summary>The world box round the collider; empty at the object's position when it has no shape.</summary>
        public Bounds bounds
        {
            get
            {
                Bounds local;
                if (!GetLocalBox(out local)) return new Bounds(transform.position, Vector3.zero);
                Vector3 lo = local.min, hi = local.max;
                var world = new Bounds(transform.TransformPoint(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z)));
                return world;
            }
        }

        /// <summary>Where the ray enters the collider's world box.</summary>
        internal virtual bool HitBy(Ray ray, out RaycastHit hit)
        {
            float distance;
            bool isHit = bounds.IntersectRay(ray, out distance);
            hit = new RaycastHit { collider = this, distance = distance, point = ray.GetPoint(distance) };
            return isHit;
        }

        /// <summary>Takes part in ray casts and contacts: enabled, with a shape, on an active object.</summary>
        internal bool IsLive
        {
            get
            {
                Bounds box;
                return m_Enabled && !m_Destroyed && gameObject.activeInHierarchy && GetLocalBox(out box);
            }
        }
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;

        internal override bool GetLocalBox(out Bounds box)
        {
            box = new Bounds(center, size);
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        [field: SerializeField] public float radius { get; set; } = 0.5f;

        internal override bool GetLocalBox(out Bounds box)
        {
            box = new Bounds(Vector3.zero, Vector3.one * radius * 2f);
            return true;
        }
    }

    /// <summary>
    /// Hit on the nearest of its mesh's triangles, with the texture coordinates there; by the box round
    /// the mesh when it is convex or has no triangles. With no mesh or an empty one it has no shape.
    /// </summary>
    public class MeshCollider : Collider
    {
        [field: SerializeField] public Mesh sharedMesh { get; set; }
        [field: SerializeField] public bool convex { get; set; }

        internal override bool HitBy(Ray ray, out RaycastHit hit)
        {
            int[] triangles = sharedMesh.triangles;
            if (convex || triangles.Length == 0) return base.HitBy(ray, out hit);
            Vector3[] vertices = sharedMesh.vertices;
            Vector2[] uv = sharedMesh.uv;
            hit = new RaycastHit { distance = float.PositiveInfinity };
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                // The ray's distance t and the hit's weights u, w of the second and third corners.
                Vector3 a = transform.TransformPoint(vertices[triangles[i]]);
                Vector3 ab = transform.TransformPoint(vertices[triangles[i + 1]]) - a;
                Vector3 ac = transform.TransformPoint(vertices[triangles[i + 2]]) - a;
                Vector3 p = Vector3.Cross(ray.direction, ac);
                float det = Vector3.Dot(ab, p);
                if (Mathf.Abs(det) < 1e-9f) continue;
                Vector3 s = ray.origin - a, q = Vector3.Cross(s, ab);
                float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(ray.direction, q) / det, t = Vector3.Dot(ac, q) / det;
                if (u < 0f || w < 0f || u + w > 1f || t < 0f || t >= hit.distance) continue;
                hit = new RaycastHit { collider = this, distance = t, point = ray.GetPoint(t) };
                if (uv.Length == vertices.Length)
                    hit.textureCoord = uv[triangles[i]] * (1f - u - w) + uv[triangles[i + 1]] * u + uv[triangles[i + 2]] * w;
            }
            return hit.collider != null;
        }

        internal override bool GetLocalBox(out Bounds box)
        {
            box = sharedMesh == null ? default(Bounds) : sharedMesh.bounds;
            return sharedMesh != null && sharedMesh.vertexCount > 0;
        }
    }

    public class Rigidbody : Component
    {
        Vector3 m_Force;

        [field: SerializeField] public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force) { m_Force += force; }

        /// <summary>A fixed step: forces and gravity change the velocity, the velocity moves the object.</summary>
        internal void Step(float dt)
        {
            velocity += m_Force * dt;
            m_Force = Vector3.zero;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }

        /// <summary>Where the ray met a mesh collider's texture; zero on other colliders.</summary>
        public Vector2 textureCoord { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The pairs of colliders that overlapped at the last fixed step.
        internal static HashSet<KeyValuePair<Collider, Collider>> s_Contacts = new HashSet<KeyValuePair<Collider, Collider>>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>Every live collider on a layer of the mask that the ray meets within maxDistance, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var collider in LiveColliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
                RaycastHit hit;
                if (collider.HitBy(ray, out hit) && hit.distance <= maxDistance) hits.Add(hit);
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static List<Collider> LiveColliders()
        {
            var list = new List<Collider>();
            foreach (var go in EngineLoop.s_GameObjects)
                foreach (var c in go.m_Components)
                {
                    var collider = c as Collider;
                    if (collider != null && collider.IsLive) list.Add(collider);
                }
            return list;
        }

        /// <summary>
        /// A fixed step: rigid bodies move, then each pair of live colliders that overlap, one of them
        /// with a rigid body, gets OnTriggerEnter/Stay/Exit when either is a trigger, else
        /// OnCollisionEnter/Stay/Exit, on both objects.
        /// </summary>
        internal static void Step()
        {
            foreach (var go in EngineLoop.s_GameObjects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var body in go.m_Components.OfType<Rigidbody>().ToArray()) body.Step(Time.fixedDeltaTime);

            var colliders = LiveColliders();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var boxes = colliders.Select(c => c.bounds).ToList();
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = bodies[i], bodyB = bodies[j];
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    if (boxes[i].Intersects(boxes[j])) now.Add(new KeyValuePair<Collider, Collider>(a, b));
                }
            var before = s_Contacts;
            s_Contacts = now;
            foreach (var pair in now) Raise(pair, before.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in before)
                if (!now.Contains(pair) && pair.Key.IsLive && pair.Value.IsLive) Raise(pair, "Exit");
        }

        static void Raise(KeyValuePair<Collider, Collider> pair, string stage)
        {
            Collider a = pair.Key, b = pair.Value;
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTrigger" + stage, b);
                Send(b, "OnTrigger" + stage, a);
            }
            else
            {
                Send(a, "OnCollision" + stage, new Collision { collider = b });
                Send(b, "OnCollision" + stage, new Collision { collider = a });
            }
        }

        /// <summary>The message goes to the collider's object, and to its rigid body's object when that is another one.</summary>
        static void Send(Collider collider, string message, object argument)
        {
            var targets = new List<GameObject> { collider.gameObject };
            var body = collider.attachedRigidbody;
            if (body != null && body.gameObject != collider.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var c in go.m_Components.ToArray())
                {
                    var script = c as MonoBehaviour;
                    if (script != null && !script.m_Destroyed) Messages.Call(script, message, argument);
                }
        }
    }
}
