// Stand-in for the Unity engine: plain physics (no contacts detected: the host and tests deliver them)
// and a navmesh whose walkable ground is the plane y = 0.
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1f;
        Vector3 force;

        public void AddForce(Vector3 f) { force += f; }
        public void Sleep() { velocity = Vector3.zero; force = Vector3.zero; }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            AddForce(away.normalized * explosionForce * (1f - distance / explosionRadius));
        }

        internal void Step(float dt)
        {
            if (isKinematic) { force = Vector3.zero; return; }
            velocity += force / mass * dt;
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual float Hit(Vector3 origin, Vector3 direction) { return -1f; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float Hit(Vector3 origin, Vector3 direction)
        {
            Vector3 o = transform.InverseTransformPoint(origin) - center;
            Vector3 d = transform.InverseTransformPoint(origin + direction) - center - o;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = size[i] / 2f;
                if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > half) return -1f; continue; }
                float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near > far || near < 0f ? -1f : near;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Hit(Vector3 origin, Vector3 direction)
        {
            Vector3 m = origin - transform.TransformPoint(center);
            float r = radius * Math.Max(transform.lossyScale.x, Math.Max(transform.lossyScale.y, transform.lossyScale.z));
            float b = Vector3.Dot(m, direction), c = m.sqrMagnitude - r * r;
            if (c <= 0f || b > 0f) return -1f;
            float disc = b * b - c;
            return disc < 0f ? -1f : -b - (float)Math.Sqrt(disc);
        }
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>Tests the ray against the enabled box and sphere colliders of active objects in the mask
        /// (not those the ray starts inside, as in Unity).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            bool found = false;
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    float t = c.Hit(origin, dir);
                    if (t < 0f || t > maxDistance || found && t >= hitInfo.distance) continue;
                    hitInfo = new RaycastHit { point = origin + dir * t, distance = t, collider = c };
                    found = true;
                }
            }
            return found;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public bool hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
            hit.hit = Math.Abs(sourcePosition.y) <= maxDistance;
            return hit.hit;
        }

        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z), hit = true };
            return true;
        }
    }

    /// <summary>Walks straight to its destination at its speed while enabled; stops within stoppingDistance of it.</summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool hasPath;

        public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }

        public bool SetDestination(Vector3 position)
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            target = new Vector3(position.x, transform.position.y, position.z);
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath || remainingDistance <= stoppingDistance) return;
            Vector3 step = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime) - transform.position;
            if (step != Vector3.zero) transform.rotation = Quaternion.LookRotation(step);
            transform.position += step;
        }
    }
}
