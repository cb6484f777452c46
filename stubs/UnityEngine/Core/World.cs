// A stand-in for the Unity engine: the scene's bookkeeping behind the frame loop. Lifecycle calls
// and messages go by reflection, as Unity finds them; what game code throws in them is logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();        // every scene object, parents and children
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // on scene objects, in the order added
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static void Clear()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
        }

        // the objects of a subtree, parents before children
        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
            return list;
        }

        // runs a change of active state or parent, then Awake/OnEnable or OnDisable where it flips an object
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            List<GameObject> tree = Tree(root);
            List<bool> was = tree.ConvertAll(g => g.Live);
            change();
            for (int i = 0; i < tree.Count; i++)
                if (tree[i].Live && !was[i]) Activate(tree[i]);
                else if (!tree[i].Live && was[i]) Deactivate(tree[i]);
        }

        static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && !b.destroyed && g.Live) Awaken(b);
        }

        internal static void Awaken(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && b.gameObject.Live) Call(b, "OnEnable");
        }

        // a deactivated object's behaviours get OnDisable and lose their coroutines
        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is Behaviour b && b.awoken && b.enabled) Call(b, "OnDisable");
            coroutines.ForEach(c => { if (c.owner.gameObject == g) c.done = true; });
        }

        internal static void MakeAsset(GameObject root)
        {
            foreach (GameObject g in Tree(root))
            {
                g.asset = true;
                objects.Remove(g);
                behaviours.RemoveAll(b => b.gameObject == g);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            if (o is GameObject g)
            {
                List<GameObject> tree = Tree(g);
                foreach (GameObject x in tree)
                    if (x.Live) Deactivate(x);
                foreach (GameObject x in tree)
                {
                    foreach (Component c in x.components.ToArray())
                    {
                        if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
                        c.destroyed = true;
                    }
                    x.destroyed = true;
                    objects.Remove(x);
                }
                g.transform.parent_?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently ignored here. Unity logs an error that the
                // Transform component can't be destroyed, and tells you to destroy the GameObject
                // instead.
                if (c is Transform) return;
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && c.gameObject.Live) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // Destroy's queue: whatever is due by now, including what OnDestroy queues
        internal static void DestroyDue()
        {
            List<(Object obj, float due)> due;
            while ((due = destroyQueue.FindAll(d => d.due <= Time.time)).Count > 0)
            {
                destroyQueue.RemoveAll(d => d.due <= Time.time);
                due.ForEach(d => DestroyNow(d.obj));
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        // --- the frame's calls ---

        // Start before a behaviour's first FixedUpdate, Update or LateUpdate
        static bool Ready(MonoBehaviour b)
        {
            if (b.destroyed || !b.enabled || !b.gameObject.Live) return false;
            if (!b.started) { b.started = true; Call(b, "Start"); }
            return !b.destroyed && b.enabled && b.gameObject.Live;
        }

        internal static void Each(string method)
        {
            // Behaviours are called in the order they were added. Unity guarantees no order
            // between scripts unless one is set in the Script Execution Order settings.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Ready(b) && method != null) Call(b, method);
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed) c.done = true;
                if (!c.done && c.Ready) c.Resume();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Call(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Find(c.GetType(), name, typeof(void));
            if (m != null) Invoke(m, c, null);
        }

        static void Invoke(MethodInfo m, Component c, object[] args)
        {
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n')[0].Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : ""));
        }

        // the most derived method of that name, public or not, taking nothing (argType void) or one
        // argument of argType (null: any reference type); one parameter wins over none
        static MethodInfo Find(Type type, string name, Type argType)
        {
            if (methods.TryGetValue((type, name, argType), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] p = m.GetParameters();
                    bool fits = p.Length == 0 || p.Length == 1 && argType != typeof(void)
                        && (argType == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsAssignableFrom(argType));
                    if (fits && (found == null || p.Length > found.GetParameters().Length)) found = m;
                }
            return methods[(type, name, argType)] = found;
        }

        // SendMessage / BroadcastMessage: every behaviour on the active objects given
        internal static void Send(string kind, string name, object arg, SendMessageOptions options, List<GameObject> targets)
        {
            bool received = false;
            foreach (GameObject g in targets)
            {
                if (!g.activeInHierarchy || g.destroyed) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour)) continue;
                    MethodInfo m = Find(c.GetType(), name, arg?.GetType());
                    if (m == null) continue;
                    received = true;
                    Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { arg });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(kind + " " + name + " has no receiver!");
        }

        // --- Instantiate ---

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map);
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
            copy.name = src.name + "(Clone)";
            if (position != null) { copy.transform.localPosition = position.Value; copy.transform.localRotation = rotation; }
            foreach (GameObject g in Tree(copy))
                if (g.Live) Activate(g);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_Active = src.activeSelf };
            if (src.transform is RectTransform) g.UseRectTransform();
            g.transform.CopyFrom(src.transform);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform ch in src.transform.children)
            {
                Transform t = CopyTree(ch.gameObject, map).transform;
                t.parent_ = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }

        // the fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized]
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serialized(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static bool Serialized(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsValueType && t.Assembly == typeof(Object).Assembly
            || t.IsArray && t.GetArrayRank() == 1 && Serialized(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0])
            || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

        // references into the copied hierarchy point at the copy; arrays, lists and plain
        // [Serializable] classes are copied (Unity's serializer goes 10 levels deep)
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the copy. Unity's serializer fills a null field of a
                // plain [Serializable] class (one without [SerializeReference]) with a new
                // instance instead.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                // A struct is copied as a whole, so Object references inside a [Serializable]
                // struct still point at the original hierarchy. Unity's Instantiate remaps those
                // references to the copy as well.
                case string _: case ValueType _: return v;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList list:
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) l.Add(CopyValue(e, map, depth));
                    return l;
            }
            if (depth >= 10) return null;
            Type type = v.GetType();
            object r = type.GetConstructor(Declared, Type.EmptyTypes) != null ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, r, map, depth + 1);
            return r;
        }
    }
}
