// Engine stand-in (not Unity): Time, Debug, PlayerPrefs, Application, Screen, Input and
// SceneManager, with the values the frame loop (Engine) keeps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Input reads Engine's held and down key sets, axes and touches. Debug, Application and
    /// SceneManager hand logs, opened URLs, quit requests and scene loads back to Engine. Time
    /// moves only through Advance. PlayerPrefs keeps typed values in memory and, once given a path,
    /// rewrites a tab-separated file of escaped key, type letter and value.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Reset() { timeScale = 1; fixedDeltaTime = 0.02f; deltaTime = 0; time = 0; realtimeSinceStartup = 0; frameCount = 0; }
        internal static void Advance(float step)
        {
            // realtimeSinceStartup grows by the unscaled step here, unlike Unity, where it follows
            // the real clock.
            deltaTime = step * timeScale; time += deltaTime; realtimeSinceStartup += step; frameCount++;
        }
    }

    public static class Debug
    {
        static void Write(string level, object m)
        {
            string line = level + (m ?? "Null");
            Engine.Logs.Add(line);
            Engine.Print?.Invoke(line);
        }
        public static void Log(object m) => Write("", m);
        public static void LogError(object m) => Write("Error: ", m);
    }

    /// <summary>Typed prefs: a key read as another type gives the default, as in Unity.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();
        static string file;

        /// <summary>Empties the store, then keeps it in the given file (null: memory only).</summary>
        internal static void Clear(string path)
        {
            store.Clear();
            file = path;
            if (file == null || !File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                var p = line.Split('\t');
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]);
                store[Uri.UnescapeDataString(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                    : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }
        /// <summary>
        /// Every set rewrites the file at once in this stub, while Unity writes prefs to disk on
        /// Save or when the application quits.
        /// </summary>
        static void Set(string key, object v) { store[key] = v; Save(); }
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, store.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" +
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
                Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        public static void SetInt(string key, int v) => Set(key, v);
        public static void SetFloat(string key, float v) => Set(key, v);
        public static void SetString(string key, string v) => Set(key, v);
        public static int GetInt(string key, int def = 0) => store.TryGetValue(key, out var v) && v is int i ? i : def;
        public static float GetFloat(string key, float def = 0) => store.TryGetValue(key, out var v) && v is float f ? f : def;
        public static string GetString(string key, string def = "") => store.TryGetValue(key, out var v) && v is string s ? s : def;
        public static bool HasKey(string key) => store.ContainsKey(key);
        public static void DeleteKey(string key) { store.Remove(key); Save(); }
    }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian }

    public static class Application
    {
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static string absoluteURL { get; set; } = "http://localhost/";
        public static string version => "1.0";
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void OpenURL(string url)
        {
            Engine.OpenedURLs.Add(url);
            Engine.Print?.Invoke("Open URL: " + url);
        }
        public static void Quit()
        {
            foreach (var g in Engine.Live()) g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public enum CursorLockMode { }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323
    }

    public static class Input
    {
        /// <summary>Key names as Unity spells them: "a", "1", "escape", "left shift", "up".</summary>
        static KeyCode Key(string name)
        {
            name = name.Trim().ToLowerInvariant();
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (name is "up" or "down" or "left" or "right") name += "arrow";
            if (name == "enter") name = "return";
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : throw new ArgumentException($"Input Key named: {name} is unknown");
        }
        public static bool GetKey(KeyCode k) => Engine.held.Contains(k);
        public static bool GetKey(string name) => GetKey(Key(name));
        public static bool GetKeyDown(KeyCode k) => Engine.down.Contains(k);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));

        static float Pair(KeyCode neg, KeyCode neg2, KeyCode pos, KeyCode pos2) =>
            (GetKey(pos) || GetKey(pos2) ? 1 : 0) - (GetKey(neg) || GetKey(neg2) ? 1 : 0);
        /// <summary>Horizontal/Vertical from the arrow and WASD keys; other axes as fed.</summary>
        public static float GetAxis(string name)
        {
            if (Engine.axes.TryGetValue(name, out float v)) return v;
            // With no fed value, Horizontal and Vertical jump straight to -1, 0 or 1 here, unlike
            // Unity, whose default axes ease toward the keys.
            if (name == "Horizontal") return Pair(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
            if (name == "Vertical") return Pair(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
            return 0;
        }
        public static int touchCount => Engine.Touches.Count;
        public static Touch[] touches => Engine.Touches.ToArray();
        public static Touch GetTouch(int i) => Engine.Touches[i];
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>Raised when a load takes effect at the end of the frame; the host builds the
        /// new scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
        public static void LoadScene(string name) => Engine.LoadScene(name);
        internal static void Loaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
