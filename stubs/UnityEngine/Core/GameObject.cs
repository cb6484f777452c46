// A stand-in for the Unity engine: GameObject, its components, tag, layer and active state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep;
        internal bool m_Active = true;
        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag just compares the strings. In
        /// Unity, assigning a tag that is not defined in the Tag Manager throws a UnityException.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            World.objects.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // in the scene, active and not destroyed: what gets Awake, Update and the rest
        internal bool Live => !asset && !destroyed && activeInHierarchy;
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (value != m_Active) World.ChangeHierarchy(this, () => m_Active = value);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !asset) World.behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // [RequireComponent] types come first; UI components turn the transform into a RectTransform
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
                    if (need == typeof(RectTransform)) UseRectTransform();
                    else if (need != null && GetComponent(need) == null) AddComponent(need);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Live && c is Behaviour b) World.Awaken(b);
            return c;
        }

        internal void UseRectTransform()
        {
            Transform old = transform;
            if (old is RectTransform) return;
            var rt = new RectTransform { gameObject = this };
            rt.CopyFrom(old);
            rt.parent_ = old.parent_;
            rt.children.AddRange(old.children);
            foreach (Transform ch in rt.children) ch.parent_ = rt;
            if (old.parent_ != null) old.parent_.children[old.parent_.children.IndexOf(old)] = rt;
            components[0] = rt;
            old.destroyed = true;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);
        public T[] GetComponents<T>() => components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            // Tree lists the objects level by level, so the results come breadth-first: all the
            // children before any grandchild. Unity documents GetComponentInChildren as searching
            // depth-first, so when several descendants hold a T, the first one found can differ.
            foreach (GameObject g in World.Tree(this))
                if (includeInactive || g.activeInHierarchy) list.AddRange(g.GetComponents<T>());
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
            return default;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, and FindGameObjectWithTag gives
        /// null. Unity throws a UnityException for an undefined tag in both methods.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            World.objects.FindAll(g => g.tag == tag && g.activeInHierarchy && !g.destroyed).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) =>
            World.objects.Find(g => g.tag == tag && g.activeInHierarchy && !g.destroyed);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            World.Send("SendMessage", methodName, value, options, new List<GameObject> { this });
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            World.Send("BroadcastMessage", methodName, parameter, options, World.Tree(this));
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        // this object and each of its parents up to the root
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            var line = new List<GameObject>();
            for (Transform t = transform; t != null; t = t.parent) line.Add(t.gameObject);
            World.Send("SendMessageUpwards", methodName, value, options, line);
        }
    }
}
