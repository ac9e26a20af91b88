// Engine stand-in (not Unity): plain holders for what the renderer, audio and animation did.
// Nothing is drawn or played; values are kept and calls recorded where the code reads them back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Holds camera, renderer, audio, animation and particle state in fields. Camera maps between
    /// screen pixels and world points using Screen size, fieldOfView and its transform.
    /// Renderer.bounds comes from the MeshFilter mesh scaled by lossyScale.
    /// </summary>
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader in this stub, unlike Unity, where Shader.Find returns null
        /// for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }
    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Material(Shader shader) { this.shader = shader; }
        public bool SetPass(int pass) => true;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetColor(string name, Color c) { if (name == "_Color") color = c; }
        public void SetFloat(string name, float v) => floats[name] = v;
    }
    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Font : Object { }
    public class AudioClip : Object { }
    public class Mesh : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>World box of the object's mesh (a unit cube without a MeshFilter) under its transform.</summary>
        public Bounds bounds
        {
            get
            {
                var mesh = GetComponent<MeshFilter>()?.sharedMesh ?? new Mesh();
                var s = transform.lossyScale;
                var size = Vector3.Scale(mesh.bounds.size, s);
                // The box is scaled but never rotated in this stub, unlike Unity, whose
                // Renderer.bounds encloses the mesh as rotated into world space.
                return new Bounds(transform.TransformPoint(mesh.bounds.center), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
            }
        }
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh();
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    /// <summary>Immediate-mode drawing: the vertices of a frame are recorded in Engine.GLVertices.</summary>
    public static class GL
    {
        public const int QUADS = 7;
        static UnityEngine.Color current = UnityEngine.Color.white;
        static int depth;
        public static void PushMatrix() => depth++;
        public static void PopMatrix() => depth--;
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(UnityEngine.Color c) => current = c;
        public static void Vertex3(float x, float y, float z) => Engine.GLVertices.Add((current, new Vector3(x, y, z)));
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>A plain perspective: screen pixels (origin bottom-left) to a ray through the view.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float t = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float nx = (p.x / Screen.width * 2 - 1) * t * aspect, ny = (p.y / Screen.height * 2 - 1) * t;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(nx, ny, 1)));
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 v = transform.InverseTransformPoint(w);
            var s = transform.lossyScale; v = Vector3.Scale(v, s);
            float t = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Mathf.Abs(v.z) < 1e-6f) v.z = 1e-6f;
            return new Vector3((v.x / v.z / (t * aspect) + 1) / 2 * Screen.width, (v.y / v.z / t + 1) / 2 * Screen.height, v.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogStartDistance, fogEndDistance = 300;
        public static Material skybox = new Material(null);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Parameters are kept so the code can read back what it set.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public bool isInitialized => gameObject.activeInHierarchy;
        public void SetBool(string n, bool v) => parameters[n] = v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && v is bool b && b;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
    }
    public struct AnimatorStateInfo { }
    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set here, unlike Unity, where it turns false when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
    }
    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float startSize = 1;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    /// <summary>The namespace is imported; nothing in it is used.</summary>
    public class Text : Component { }
}
