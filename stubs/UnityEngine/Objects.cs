// Engine stand-in (not Unity): the object model. GameObjects with tag, layer and active state,
// components, Awake/OnEnable/Start as Unity orders them, SendMessage by reflection, Find*, and
// Instantiate of a whole hierarchy with its references re-pointed into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        static int nextId;
        readonly int id = --nextId;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name;
        public override int GetHashCode() => id;
        public override bool Equals(object o) => ReferenceEquals(this, o);

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) => Destroy(o, 0);
        public static void Destroy(Object o, float t) { if (!Dead(o)) Engine.ScheduleDestroy(o, t); }
        public static void DestroyImmediate(Object o) { if (!Dead(o)) Engine.Kill(o); }

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Clone(original, position, rotation, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Instantiate((Object)original, position, rotation);

        /// <summary>Active objects (or components on them) of the type, as an array of that type.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Engine.Live().Where(g => g.activeInHierarchy))
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                else found.AddRange(go.components.Where(type.IsInstanceOfType));
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        public int layer;
        string tagValue = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            Engine.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public string tag
        {
            get => tagValue;
            // Any non-null tag is accepted here. Unity throws a UnityException for a tag that is
            // not defined in its tag list, and its tag searches throw for such a tag too.
            set => tagValue = value ?? throw new UnityException("Tag must not be null");
        }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
            if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            Serializer.Fill(c);
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public Component GetComponentInChildren(Type type) => (Component)GetComponentsInChildren(type).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            void Walk(Transform t)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) return;
                list.AddRange(t.gameObject.GetComponents(type));
                foreach (var ch in t.children) Walk(ch);
            }
            Walk(transform);
            var arr = (Component[])Array.CreateInstance(type.IsSubclassOf(typeof(Component)) || type == typeof(Component) ? type : typeof(Component), list.Count);
            list.CopyTo(arr);
            return arr;
        }

        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            if (!Messages.Send(this, method, value, true) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {method} has no receiver!");
        }

        /// <summary>
        /// The whole name is matched as it stands. Unity reads a '/' in the name as a path through
        /// the hierarchy, but this stub does not resolve paths.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class UnityException : Exception { public UnityException(string m) : base(m) { } }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
        public void SendMessage(string m) => go.SendMessage(m);
        public void SendMessage(string m, object v) => go.SendMessage(m, v);
        public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
        public void SendMessage(string m, object v, SendMessageOptions o) => go.SendMessage(m, v, o);
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (go != null && go.activeInHierarchy && awoken)
                    Messages.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>Reflection calls of message methods, private ones included.</summary>
    static class Messages
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type t, string name)
        {
            if (cache.TryGetValue((t, name), out var m)) return m;
            var list = new List<MethodInfo>();
            for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                list.AddRange(x.GetMethods(All | BindingFlags.DeclaredOnly)
                    .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !list.Any(b => b.GetBaseDefinition() == mi.GetBaseDefinition())));
            return cache[(t, name)] = list.ToArray();
        }

        static bool IsNumber(Type t) => t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long);

        /// <summary>Calls the method on one component; false when it has none.</summary>
        public static bool Call(Component c, string name, object value = null)
        {
            var ms = Methods(c.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? ms.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && IsNumber(value.GetType()) && IsNumber(m.GetParameters()[0].ParameterType))
                ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? ms.FirstOrDefault(m => value == null);
            if (pick == null) throw new ArgumentException($"{name} on {c.GetType().Name} does not take {value?.GetType().Name ?? "null"}");
            object[] args = null;
            if (pick.GetParameters().Length == 1)
            {
                var pt = pick.GetParameters()[0].ParameterType;
                // No value for a value parameter passes its default (a call such as SendMessage("Buy", 0)
                // binds the 0 to SendMessageOptions in C#, so the method gets 0 as UnityScript meant).
                args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt)
                    : value != null && IsNumber(value.GetType()) && IsNumber(pt) ? Convert.ChangeType(value, pt) : value };
            }
            try { pick.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        public static bool Send(GameObject go, string name, object value, bool disabledToo)
        {
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && (disabledToo || b.enabled))
                    any |= Call(b, name, value);
            return any;
        }
    }

    /// <summary>What Unity's serializer does for a component placed in a scene: null strings
    /// become "", null [Serializable] objects (and null elements of their arrays) new instances.</summary>
    static class Serializer
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static bool Serialized(FieldInfo f) =>
            !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        /// <summary>A [Serializable] plain class the serializer can make a new instance of.</summary>
        internal static bool Creatable(Type t) =>
            t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !t.IsArray && t.GetConstructor(Type.EmptyTypes) != null;

        public static void Fill(object o, int depth = 0)
        {
            if (depth > 7) return;
            for (var t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly).Where(Serialized))
                {
                    var ft = f.FieldType;
                    var v = f.GetValue(o);
                    if (ft == typeof(string) && v == null) f.SetValue(o, "");
                    else if (Creatable(ft))
                    {
                        if (v == null) f.SetValue(o, v = Activator.CreateInstance(ft));
                        Fill(v, depth + 1);
                    }
                    else if (ft.IsArray && ft.GetArrayRank() == 1)
                    {
                        var et = ft.GetElementType();
                        if (v == null) f.SetValue(o, v = Array.CreateInstance(et, 0));
                        var arr = (Array)v;
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if (et == typeof(string) && arr.GetValue(i) == null) arr.SetValue("", i);
                            else if (Creatable(et))
                            {
                                if (arr.GetValue(i) == null) arr.SetValue(Activator.CreateInstance(et), i);
                                Fill(arr.GetValue(i), depth + 1);
                            }
                        }
                    }
                }
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }
}
