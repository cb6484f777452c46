// A stand-in for the Unity engine: NavMeshAgent. There is no nav mesh; an agent walks straight
// to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool updateRotation = true;

        Vector3 m_Destination;
        public Vector3 destination { get => m_Destination; set => SetDestination(value); }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, m_Destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        // the frame loop calls it once a frame: each enabled agent steps toward its destination at
        // speed and stops at stoppingDistance
        internal static void StepAll(float dt)
        {
            foreach (NavMeshAgent a in Object.FindObjectsOfType<NavMeshAgent>())
            {
                if (!a.enabled) continue;
                Transform t = a.transform;
                Vector3 to = a.m_Destination - t.position;
                float left = to.magnitude - a.stoppingDistance;
                if (!a.hasPath || left <= 0f || dt <= 0f) { a.velocity = Vector3.zero; continue; }
                Vector3 step = to.normalized * Mathf.Min(a.speed * dt, left);
                t.position += step;
                a.velocity = step / dt;
                Vector3 flat = new Vector3(to.x, 0f, to.z);
                if (a.updateRotation && flat.sqrMagnitude > 0f)
                    t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(flat), a.angularSpeed * dt);
            }
        }
    }
}
