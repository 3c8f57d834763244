// Stand-in for the Unity engine (UnityEngine, UnityEngine.AI): plain physics. A collider is an
// axis-aligned box at its transform; rays meet the nearest box; triggers report boxes that begin or
// stop overlapping; bodies fly and fall; the character controller stands on a floor at y = 0; the
// navigation agent walks straight to its destination. Not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), size); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), new Vector3(2 * radius, height, 2 * radius)); } }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        /// <summary>
        /// Only the floor at y = 0 stops the move, and other colliders are passed through. In
        /// Unity, Move slides along them.
        /// </summary>
        public void Move(Vector3 motion)
        {
            var p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity;

        // A force acts for one physics step.
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force * (Engine.FrameTime / mass);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            var offset = transform.position - explosionPosition;
            float distance = offset.magnitude;
            if (distance > explosionRadius) return;
            var direction = distance > 0f ? offset / distance : Vector3.up;
            AddForce(direction * explosionForce * (1f - distance / explosionRadius));
        }

        internal override void PhysicsStep(float deltaTime)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * deltaTime;
            transform.position += velocity * deltaTime;
        }
    }

    public class CharacterJoint : Component
    {
        public bool enableProjection;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // The nearest enabled collider of a masked layer that the ray enters within the distance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            foreach (var collider in Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float distance = Enter(ray, collider.bounds);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = collider, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        // Where the ray enters the box, or infinity; a ray that starts inside meets nothing.
        private static float Enter(Ray ray, Bounds box)
        {
            float near = 0f, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { box.min.x, box.min.y, box.min.z }, max = { box.max.x, box.max.y, box.max.z };
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                inside &= o[i] > min[i] && o[i] < max[i];
                if (Math.Abs(d[i]) < 1e-7f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return inside || near > far ? float.PositiveInfinity : near;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        /// <summary>
        /// Never read here, so the agent is not turned toward its path. Unity turns it at this rate
        /// by default.
        /// </summary>
        public float angularSpeed = 120f;
        public bool isStopped;
        private Vector3 target;
        private bool hasTarget;

        public bool SetDestination(Vector3 destination)
        {
            target = destination;
            hasTarget = true;
            return true;
        }

        internal override void PhysicsStep(float deltaTime)
        {
            if (hasTarget && enabled && !isStopped)
            {
                // The agent moves at full speed from the first step, with no acceleration as in
                // Unity.
                transform.position = Vector3.MoveTowards(transform.position, target, speed * deltaTime);
            }
        }
    }
}
