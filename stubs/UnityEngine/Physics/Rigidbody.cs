// A stand-in for the Unity engine: Rigidbody (moved by Physics.Simulate), ForceMode, Collision.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;
        public float drag;

        // Force and Acceleration act over the next physics step, as Unity
        internal Vector3 pending;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: pending += force / mass; break;
                case ForceMode.Acceleration: pending += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Vector3 relativeVelocity;
        public Transform transform => collider.transform;
    }
}
