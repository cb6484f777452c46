// A stand-in for the Unity engine: Camera. Nothing is drawn; it projects points with its
// transform, fieldOfView (vertical) and Screen's size.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public TransparencySortMode transparencySortMode;

        // the first enabled camera on an active object tagged MainCamera
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        // half the view's height at distance z
        float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        // pixels from the bottom left; z is the distance along the camera's forward
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = transform.InverseTransformDirection(position - transform.position);
            float h = HalfHeight(v.z);
            return new Vector3((v.x / (h * aspect) + 1f) * 0.5f * pixelWidth, (v.y / h + 1f) * 0.5f * pixelHeight, v.z);
        }

        // from the near plane through the screen point
        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = HalfHeight(1f);
            Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * h * aspect, (position.y / pixelHeight * 2f - 1f) * h, 1f);
            if (orthographic)
                return new Ray(transform.position + transform.TransformDirection(new Vector3(local.x, local.y, nearClipPlane)), transform.forward);
            Vector3 d = transform.TransformDirection(local);
            return new Ray(transform.position + d * nearClipPlane, d);
        }
    }
}
