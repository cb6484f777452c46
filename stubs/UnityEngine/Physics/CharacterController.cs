// A stand-in for the Unity engine: CharacterController, an upright box that Move slides along solid boxes.
using System.Collections.Generic;

namespace UnityEngine
{
    [System.Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float skinWidth = 0.08f;
        public float slopeLimit = 45f;
        public float stepOffset = 0.3f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius);
        internal override bool Upright => true;

        // Moves by motion one axis at a time (y, x, z), each stopped at the nearest solid box ahead,
        // then calls OnControllerColliderHit for every box touched.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled) return CollisionFlags.None;
            var solids = new List<Collider>();
            foreach (Collider c in Physics.Colliders())
                if (!c.isTrigger && c.gameObject != gameObject) solids.Add(c);
            var hits = new List<Physics.Contact>();
            Vector3 moved = Physics.Sweep(new List<Collider> { this }, solids, motion, hits);
            transform.position += moved;
            if (Time.deltaTime > 0f) velocity = moved / Time.deltaTime;

            CollisionFlags flags = CollisionFlags.None;
            foreach (Physics.Contact h in hits)
                flags |= h.axis != 1 ? CollisionFlags.Sides : h.normal.y > 0 ? CollisionFlags.Below : CollisionFlags.Above;
            isGrounded = (flags & CollisionFlags.Below) != 0;

            Vector3 side = new Vector3(motion.x, 0f, motion.z);
            foreach (Physics.Contact h in hits)
            {
                // as PhysX reports it: the vertical pass, or the sideways pass as a whole
                Vector3 pass = h.axis == 1 ? new Vector3(0f, motion.y, 0f) : side;
                gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit
                {
                    controller = this, collider = h.other, point = h.point, normal = h.normal,
                    moveDirection = pass.normalized, moveLength = pass.magnitude
                }, SendMessageOptions.DontRequireReceiver);
            }
            return flags;
        }
    }

    public class ControllerColliderHit
    {
        public CharacterController controller;
        public Collider collider;
        public Vector3 point, normal, moveDirection;
        public float moveLength;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }
}
