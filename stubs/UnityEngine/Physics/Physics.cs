// A stand-in for the Unity engine: bounds-only physics. Every collider is its axis-aligned box
// (Collider.bounds); queries test those boxes, Simulate moves rigidbodies and sends the
// collision and trigger messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Gives the transform of the collider that was hit. Unity instead gives the attached
        /// Rigidbody's transform when there is one, so for a collider on a child of a rigidbody the
        /// two differ.
        /// </summary>
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers = true;

        const float Eps = 1e-4f;
        // pairs touching (moving body's collider first) and overlapping with a trigger, as of the last step
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();

        // Host.Reset calls it: forgets every touching pair, restores the defaults
        internal static void ResetWorld()
        {
            contacts.Clear();
            triggers.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
            queriesHitTriggers = true;
        }

        // enabled colliders on active objects
        internal static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled) list.Add(c);
            return list;
        }

        static bool InMask(Collider c, int mask) => ((1 << c.gameObject.layer) & mask) != 0 && (queriesHitTriggers || !c.isTrigger);

        // the face of b that p lies on
        static Vector3 Face(Bounds b, Vector3 p)
        {
            Vector3 d = p - b.center, e = b.extents, n = Vector3.zero;
            int a = 0;
            for (int i = 1; i < 3; i++)
                if (e[i] - Mathf.Abs(d[i]) < e[a] - Mathf.Abs(d[a])) a = i;
            n[a] = Mathf.Sign(d[a]);
            return n;
        }

        // the hits of a ray against the boxes grown by radius; a ray starting inside a box misses it
        // (insideHits: a hit at distance 0, as SphereCastAll)
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int mask, bool insideHits)
        {
            var hits = new List<RaycastHit>();
            if (direction.sqrMagnitude == 0f) return hits;
            Ray ray = new Ray(origin, direction);
            foreach (Collider c in Colliders())
            {
                if (!InMask(c, mask)) continue;
                Bounds b = c.bounds;
                // Expand adds 2*radius to the size, so each face moves out by radius. The grown
                // box keeps square edges and corners, though, so a sphere passing near an edge or
                // corner is reported as hitting the box where Unity's rounded sweep would miss it
                // or hit it later.
                b.Expand(2f * radius);
                if (b.Contains(origin))
                {
                    if (insideHits) hits.Add(new RaycastHit { collider = c, normal = -ray.direction });
                }
                else if (b.IntersectRay(ray, out float t) && t <= maxDistance)
                {
                    Vector3 p = ray.GetPoint(t), n = Face(b, p);
                    hits.Add(new RaycastHit { collider = c, point = p - n * radius, normal = n, distance = t });
                }
            }
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            foreach (RaycastHit h in Cast(origin, direction, 0f, maxDistance, layerMask, false))
                if (hitInfo.collider == null || h.distance < hitInfo.distance) hitInfo = h;
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(origin, direction, out _, maxDistance, layerMask);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers) =>
            Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) =>
            Linecast(start, end, out _, layerMask);

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, direction, radius, maxDistance, layerMask, true).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (Collider c in Colliders())
                if (InMask(c, layerMask) && c.bounds.SqrDistance(position) <= radius * radius) found.Add(c);
            return found.ToArray();
        }

        internal struct Contact
        {
            public Collider own, other;
            public int axis;
            public Vector3 normal, point;
        }

        // Moves the boxes of own by motion one axis at a time (y, then x, then z); each axis stops at
        // the nearest solid box ahead (boxes already overlapped are passed through). Returns the
        // distance moved; every stop is added to hits.
        internal static Vector3 Sweep(List<Collider> own, List<Collider> solids, Vector3 motion, List<Contact> hits)
        {
            var mine = own.ConvertAll(c => c.bounds);
            var others = solids.ConvertAll(c => c.bounds);
            Vector3 moved = Vector3.zero;
            foreach (int a in new[] { 1, 0, 2 })
            {
                float d = motion[a];
                if (d == 0f) continue;
                Contact hit = default;
                for (int i = 0; i < mine.Count; i++)
                {
                    Bounds m = mine[i];
                    m.center += moved;
                    for (int j = 0; j < others.Count; j++)
                    {
                        Bounds o = others[j];
                        if (!Overlap(m, o, a)) continue;
                        float gap = d > 0f ? o.min[a] - m.max[a] : o.max[a] - m.min[a];
                        if (d > 0f ? gap < -Eps : gap > Eps) continue;
                        gap = d > 0f ? Mathf.Max(gap, 0f) : Mathf.Min(gap, 0f);
                        if (Mathf.Abs(gap) > Mathf.Abs(d)) continue;
                        d = gap;
                        Vector3 n = Vector3.zero;
                        n[a] = motion[a] > 0f ? -1f : 1f;
                        hit = new Contact { own = own[i], other = solids[j], axis = a, normal = n, point = o.ClosestPoint(m.center) };
                    }
                }
                moved[a] = d;
                if (hit.other != null) hits.Add(hit);
            }
            return moved;
        }

        // overlap on every axis but skip (by more than Eps)
        static bool Overlap(Bounds a, Bounds b, int skip)
        {
            for (int i = 0; i < 3; i++)
                if (i != skip && (a.min[i] >= b.max[i] - Eps || b.min[i] >= a.max[i] - Eps)) return false;
            return true;
        }

        static bool Had(HashSet<(Collider, Collider)> set, Collider a, Collider b) => set.Contains((a, b)) || set.Contains((b, a));

        static void Send(Collider to, string message, object arg)
        {
            if (to != null) to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // a Rigidbody or an enabled CharacterController on the collider's object or a parent
        static bool HasBody(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                CharacterController cc = t.GetComponent<CharacterController>();
                if (t.GetComponent<Rigidbody>() != null || (cc != null && cc.enabled)) return true;
            }
            return false;
        }

        public static void Simulate(float step)
        {
            // (1) rigidbodies: gravity and forces, then the move, stopped at solid boxes
            var touching = new HashSet<(Collider, Collider)>();
            var speeds = new Dictionary<(Collider, Collider), Vector3>();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * step;
                rb.velocity = (rb.velocity + rb.pending * step) * Mathf.Max(0f, 1f - rb.drag * step);
                rb.pending = Vector3.zero;
                List<Collider> all = Colliders(), own = new List<Collider>(), solids = new List<Collider>();
                foreach (Collider c in all)
                {
                    if (c.isTrigger) continue;
                    if (c.attachedRigidbody == rb) own.Add(c); else solids.Add(c);
                }
                var hits = new List<Contact>();
                rb.transform.position += Sweep(own, solids, rb.velocity * step, hits);
                Vector3 v = rb.velocity;
                foreach (Contact h in hits)
                {
                    Vector3 nv = rb.velocity;
                    // Only the stopped axis loses its speed. There is no friction here, so a body
                    // sliding along a floor keeps its sideways velocity apart from drag, while
                    // Unity's default material slows it.
                    nv[h.axis] = 0f;
                    rb.velocity = nv;
                    // A pair counts as touching only in a step whose move was stopped against it.
                    // A body that hit a wall sideways has that velocity zeroed, so the next step
                    // it gets OnCollisionExit though it still touches, where Unity keeps the
                    // contact. A body resting under gravity is stopped every step and stays
                    // touching.
                    if (!Had(touching, h.own, h.other)) { touching.Add((h.own, h.other)); speeds[(h.own, h.other)] = v; }
                }
            }
            var before = contacts;
            contacts = touching;
            // Only Enter and Exit are sent: a pair that stays touching gets no OnCollisionStay,
            // unlike Unity.
            foreach (var p in touching)
                if (!Had(before, p.Item1, p.Item2))
                {
                    // relativeVelocity is the moving body's velocity before the stop, negated for
                    // the other side. The other body's own velocity is left out, where Unity uses
                    // the difference of the two.
                    Vector3 v = speeds[p];
                    Send(p.Item1, "OnCollisionEnter", new Collision { gameObject = p.Item2.gameObject, collider = p.Item2, relativeVelocity = v });
                    Send(p.Item2, "OnCollisionEnter", new Collision { gameObject = p.Item1.gameObject, collider = p.Item1, relativeVelocity = -v });
                }
            foreach (var p in before)
                if (!Had(touching, p.Item1, p.Item2))
                {
                    if (p.Item2 != null) Send(p.Item1, "OnCollisionExit", new Collision { gameObject = p.Item2.gameObject, collider = p.Item2 });
                    if (p.Item1 != null) Send(p.Item2, "OnCollisionExit", new Collision { gameObject = p.Item1.gameObject, collider = p.Item1 });
                }

            // (2) triggers: overlapping pairs with a trigger and a body on at least one side, not parts of one body
            List<Collider> cols = Colliders();
            var boxes = cols.ConvertAll(c => c.bounds);
            var overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(boxes[i], boxes[j], -1) && (HasBody(a) || HasBody(b))
                        && (a.attachedRigidbody == null || a.attachedRigidbody != b.attachedRigidbody))
                        overlapping.Add((a, b));
                }
            var was = triggers;
            triggers = overlapping;
            foreach (var (a, b) in overlapping)
            {
                string m = Had(was, a, b) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(a, m, b);
                Send(b, m, a);
            }
            foreach (var (a, b) in was)
                if (!Had(overlapping, a, b))
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    // nothing in the game is 2-D physics: no ray hits
    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => default;
    }
}
