// Stand-in for the Unity engine's physics (UnityEngine, UnityEngine.AI): flat ground at y = 0,
// enough for the first-person controller and the enemies' navigation.
namespace UnityEngine
{
    public enum CollisionFlags { None = 0, Below = 4 }

    public enum ForceMode { Impulse }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            // Adds the force straight to velocity, ignoring position, mode and mass, where Unity's
            // Impulse divides by mass and may also add spin.
            velocity += force;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public struct RaycastHit
    {
        public Vector3 normal;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        /// <summary>Moves the body; the ground at y = 0 stops it.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            isGrounded = end.y <= 0f;
            if (isGrounded)
            {
                end.y = 0f;
            }
            transform.position = end;
            velocity = Time.deltaTime > 0f ? (end - start) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>Casts down to the ground at y = 0.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float distance = origin.y - radius;
            // Any downward direction counts as straight down from the origin's height, where Unity
            // sweeps the sphere along the given direction against real colliders.
            if (direction.y >= 0f || distance > maxDistance)
            {
                return false;
            }
            hitInfo.normal = Vector3.up;
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance = 1f;
        public bool updateRotation = true;
        public bool updatePosition = true;
        public Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Straight towards the destination on the ground, at full speed until it is near.</summary>
        public Vector3 desiredVelocity
        {
            get
            {
                Vector3 toTarget = destination - transform.position;
                toTarget.y = 0f;
                return toTarget.magnitude <= stoppingDistance ? Vector3.zero : toTarget.normalized * speed;
            }
        }
    }
}
