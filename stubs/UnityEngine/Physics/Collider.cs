// A stand-in for the Unity engine: colliders. Each collider is its axis-aligned box in world space.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // the Rigidbody on this object or the nearest parent
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // local centre and size; Upright shapes keep their box when the object turns
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        internal virtual bool Upright => false;

        // the local box scaled by lossyScale; a turned box becomes the box around its turned corners
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale, h = Vector3.Scale(LocalSize, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))) * 0.5f;
                if (!Upright)
                {
                    Quaternion q = t.rotation;
                    Vector3 a = q * new Vector3(h.x, 0, 0), b = q * new Vector3(0, h.y, 0), c = q * new Vector3(0, 0, h.z);
                    h = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x), Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
                }
                return new Bounds(t.TransformPoint(LocalCenter), h * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => Vector3.one * (2f * radius);
        internal override bool Upright => true;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1; // 0 x, 1 y, 2 z
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize
        {
            get
            {
                Vector3 s = Vector3.one * (2f * radius);
                s[direction] = Mathf.Max(height, 2f * radius);
                return s;
            }
        }
    }

    // nothing in the game is 2-D physics
    public class Collider2D : Behaviour
    {
    }
}
