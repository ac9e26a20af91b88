// Engine stand-in (not Unity): the frame loop, the stand-in's one own API. It runs what the
// Unity player ran each frame (Start, Update, LateUpdate, OnBecameVisible/Invisible, OnGUI,
// OnRenderObject, then pending Destroy and scene load), and takes the input the host or a test
// feeds it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static string pendingScene;

        /// <summary>Fixed frame step in seconds; Time.deltaTime is this times Time.timeScale.</summary>
        public static float Step = 0.02f;
        public static string SceneName = "";
        public static bool QuitRequested;
        public static readonly List<string> Logs = new List<string>();
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>The elements GUI drew in the last frame.</summary>
        public static readonly List<GUIElement> Drawn = new List<GUIElement>();
        /// <summary>GL vertices drawn in the last frame, with their colours.</summary>
        public static readonly List<(Color color, Vector3 vertex)> GLVertices = new List<(Color, Vector3)>();
        /// <summary>Whether the last frame's queued click hit a button.</summary>
        public static bool ClickHit;
        internal static string clickText;
        internal static Vector2? clickPoint;
        public static Action<string> Print = Console.WriteLine;

        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly List<Touch> Touches = new List<Touch>();

        /// <summary>Starts from nothing: no objects, prefs, input or time.</summary>
        public static void Reset(string scene = "")
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); doomed.Clear(); seen.Clear(); pendingScene = null;
            SceneName = scene; QuitRequested = false;
            Logs.Clear(); OpenedURLs.Clear(); Drawn.Clear(); GLVertices.Clear();
            held.Clear(); down.Clear(); axes.Clear(); Touches.Clear();
            clickText = null; clickPoint = null;
            PlayerPrefs.Clear(null);
            Time.Reset();
            // Unity reports the real screen size; this stub sets both values to 1920 by 1080 on
            // every Reset.
            Screen.width = 1920; Screen.height = 1080;
        }

        /// <summary>Keeps PlayerPrefs in this file (the host's working folder), loading what it holds.</summary>
        public static void UsePrefsFile(string path) => PlayerPrefs.Clear(path);

        public static void Press(KeyCode k) { held.Add(k); down.Add(k); pressed.Add(k); }
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static void Hold(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void Release(KeyCode k) => held.Remove(k);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void Click(string text) => clickText = text;
        public static void ClickAt(Vector2 point) => clickPoint = point;

        internal static void Register(GameObject g) => objects.Add(g);
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        internal static void Wake(Component c)
        {
            if (c.awoken || !(c is MonoBehaviour b)) return;
            c.awoken = true;
            Messages.Call(b, "Awake");
            if (b.enabled && !b.destroyed) Messages.Call(b, "OnEnable");
        }
        internal static void Activated(GameObject g)
        {
            foreach (var t in Tree(g.transform).Where(t => t.gameObject.activeInHierarchy))
                foreach (var c in t.gameObject.components.ToList())
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Messages.Call(b, "OnEnable");
        }
        internal static void Deactivated(GameObject g)
        {
            foreach (var t in Tree(g.transform))
                foreach (var c in t.gameObject.components.ToList())
                    if (c.awoken && c is Behaviour b && b.enabled) Messages.Call(b, "OnDisable");
        }
        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        internal static void ScheduleDestroy(Object o, float t) => doomed.Add((o, Time.time + t));

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var ch in g.transform.children.ToList()) Kill(ch.gameObject);
                foreach (var c in g.components.Skip(1).ToList()) Kill(c);
                g.destroyed = g.transform.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is Transform) { Kill(c.gameObject); return; }
                if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Messages.Call(b, "OnDisable");
                if (c.awoken && c is MonoBehaviour) Messages.Call(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static void LoadScene(string name) => pendingScene = name;

        /// <summary>Sends the message (none: only Start) to every running script; with startFirst,
        /// a script not started yet gets Start before it.</summary>
        static void Each(string message, bool startFirst = false)
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (startFirst && !b.started) { b.started = true; Messages.Call(b, "Start"); }
                if (message != null && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Messages.Call(b, message);
            }
        }

        /// <summary>One frame of the player loop.</summary>
        public static void Frame()
        {
            // Game time moves by the fixed Step whatever a frame really took. In Unity, deltaTime
            // follows the real frame time.
            Time.Advance(Step);
            Drawn.Clear(); GLVertices.Clear(); ClickHit = false;
            // As in Unity, the Start of every script enabled at the frame's start runs before any Update.
            Each(null, true);
            Each("Update", true);
            Each("LateUpdate");
            Visibility();
            Each("OnGUI");
            Each("OnRenderObject");
            clickText = null; clickPoint = null;
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); Kill(d.obj); }
            if (pendingScene != null)
            {
                string name = pendingScene; pendingScene = null;
                foreach (var g in Live().Where(g => g.transform.parent == null)) Kill(g);
                SceneName = name;
                SceneManagement.SceneManager.Loaded(name);
            }
            down.Clear();
            foreach (var k in pressed) held.Remove(k);
            pressed.Clear();
        }
        /// <summary>A renderer whose centre comes into (or leaves) an enabled camera's view gets
        /// OnBecameVisible (or OnBecameInvisible).</summary>
        static readonly HashSet<Renderer> seen = new HashSet<Renderer>();
        /// <summary>
        /// This stub tests only the centre of each renderer's bounds against every camera's screen
        /// rect. Unity culls the whole bounds against the view, so a large renderer whose centre is
        /// off screen counts as invisible here but not in Unity.
        /// </summary>
        static void Visibility()
        {
            var cams = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
            foreach (var r in Object.FindObjectsOfType<Renderer>())
            {
                bool inView = r.enabled && cams.Any(c => { var p = c.WorldToScreenPoint(r.bounds.center);
                    return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height; });
                if (inView ? !seen.Add(r) : !seen.Remove(r)) continue;
                Messages.Send(r.gameObject, inView ? "OnBecameVisible" : "OnBecameInvisible", null, false);
            }
        }
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Instantiate: copies the hierarchy, its components' fields, and points
        /// references inside it to the copies.</summary>
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            var root = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject Copy(GameObject src, Transform p)
            {
                var dst = new GameObject(src.name) { layer = src.layer, tag = src.tag };
                dst.activeSelfValue = false;
                map[src] = dst; map[src.transform] = dst.transform;
                dst.transform.SetParent(p, false);
                dst.transform.localPosition = src.transform.localPosition;
                dst.transform.localRotation = src.transform.localRotation;
                dst.transform.localScale = src.transform.localScale;
                foreach (var c in src.components.Skip(1))
                {
                    var n = (Component)Activator.CreateInstance(c.GetType());
                    n.go = dst; dst.components.Add(n); map[c] = n;
                }
                foreach (var ch in src.transform.children.ToList()) Copy(ch.gameObject, dst.transform);
                return dst;
            }
            var copy = Copy(root, parent);
            copy.name = root.name + "(Clone)";
            if (parent == null && pos == null) { copy.transform.localPosition = root.transform.position; copy.transform.localRotation = root.transform.rotation; }
            if (pos != null) { copy.transform.position = pos.Value; copy.transform.rotation = rot.Value; }
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, c.GetType(), map);
            foreach (var pair in map.ToList())
                if (pair.Key is GameObject g) ((GameObject)pair.Value).activeSelfValue = g.activeSelfValue;
            if (copy.activeInHierarchy) Activated(copy);
            return map[original];
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static void CopyFields(object src, object dst, Type t, Dictionary<Object, Object> map)
        {
            for (; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a && depth < 5)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return b;
            }
            if (v != null && depth < 5 && Serializer.Creatable(v.GetType()))
            {
                var n2 = Activator.CreateInstance(v.GetType());
                for (var t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(Fields)) f.SetValue(n2, CopyValue(f.GetValue(v), map, depth + 1));
                return n2;
            }
            return v;
        }
    }

    /// <summary>One element GUI drew: its kind (Label, Button, Texture), rect and text.</summary>
    public struct GUIElement
    {
        public string Kind, Text;
        public Rect Rect;
        public override string ToString() => $"{Kind} '{Text}' {Rect}";
    }
}
