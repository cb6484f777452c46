// A stand-in for the Unity engine: Object, the base of everything the engine owns. A destroyed
// object compares equal to null ("fake null") as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string m_Name;
        internal bool destroyed;

        // a component's name is its GameObject's
        internal virtual Object NameOwner => this;
        public string name { get => NameOwner.m_Name; set => NameOwner.m_Name = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => (other == null || other is Object) && Same(this, other as Object);

        static bool Same(Object a, Object b)
        {
            bool an = (object)a == null, bn = (object)b == null;
            if (an && bn) return true;
            if (an) return b.destroyed;
            if (bn) return a.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator ==(Object a, Object b) => Same(a, b);
        public static bool operator !=(Object a, Object b) => !Same(a, b);
        public static implicit operator bool(Object o) => !Same(o, null);

        // at the end of the frame (or t seconds of scaled time later)
        public static void Destroy(Object obj, float t = 0f)
        {
            if ((object)obj != null) World.destroyQueue.Add((obj, Time.time + t));
        }
        public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)World.Clone(original, null, default);
        // placed before its Awake, as Unity does
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)World.Clone(original, position, rotation);

        // components on live objects in the scene (active in the hierarchy; no prefab assets)
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject g in World.objects)
            {
                if (!g.activeInHierarchy || g.destroyed) continue;
                if (g is T tg) list.Add(tg);
                foreach (Component c in g.components)
                    if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
    }
}
