using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Builds test scenes the way the host does: objects are filled inactive, then switched on.</summary>
    public static class Scene
    {
        static bool hosted;
        static readonly int StartTimeStat = GameStat.TimeStat;
        static Scene() => UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, m) => { if (hosted) Host.Scenes.Build(s.name); };

        /// <summary>Starts in the host's scene of that name; scenes loaded later are built by the host too.</summary>
        public static void Hosted(string name)
        {
            Fresh(name);
            hosted = true;
            Host.Scenes.Build(name);
        }

        /// <summary>The texts of the GUI elements of that kind drawn in the last frame.</summary>
        public static string[] Drawn(string kind = "Button") =>
            Engine.Drawn.Where(e => e.Kind == kind).Select(e => e.Text).ToArray();

        public static void Fresh(string name = "Level1")
        {
            hosted = false;
            Engine.Reset(name);
            Engine.Print = null;
            GameStat.ResetGame();
            GameStat.PlayerO = null; GameStat.PlayerT = null;
            GameStat.TimeStat = StartTimeStat; GameStat.SaveModeS = 0; GameStat.Lang = 0;
            GameStat.ConvState = 0; GameStat.MenState = 0; GameStat.Turn = 0; GameStat.PlayerRole = 0;
            GameStat.Showing = false; GameStat.ShowItem = false;
            GameStat.TimerCon = 0; GameStat.ActionCon = 0; System.Array.Fill(GameStat.DialogTexts, "");
            GameStat.JoyInputX = GameStat.JoyInputY = GameStat.JoyInputRX = GameStat.JoyInputRY = 0;
            System.Array.Clear(GameStat.CoinsTotal); System.Array.Clear(GameStat.ConstantItems); System.Array.Clear(GameStat.UsableItems);
            GearBox.ResetFinder();
        }

        /// <summary>An object with one component, its fields set before it wakes, as a scene loads it.</summary>
        public static T Add<T>(string name, System.Action<T> inspector = null, Vector3 position = default, string tag = "Untagged") where T : Component
        {
            var go = Object(name, position, tag);
            go.SetActive(false);
            var c = go.AddComponent<T>();
            inspector?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        public static GameObject Object(string name, Vector3 position = default, string tag = "Untagged")
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.position = position;
            return go;
        }
    }

    /// <summary>Records the messages an object receives.</summary>
    public class Probe : MonoBehaviour
    {
        public List<string> Got = new List<string>();
        void SaveGame() => Got.Add("SaveGame");
        void LoadGame() => Got.Add("LoadGame");
        void Reset() => Got.Add("Reset");
        void Ping(int n) => Got.Add("Ping" + n);
    }
}
