/*
 * Plays the game from the console. It resets the engine to the menu scene, keeps PlayerPrefs in a
 * file, and builds the menu. It then reads one command per line until input ends, "quit" is typed
 * or Engine.QuitRequested is set. Each command feeds input to the engine and then runs frames. Run
 * prints the GUI or the message only when it differs from the last one printed, which it keeps in
 * shown and message.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// The start: builds the main menu scene "Men", runs frames, prints what the GUI draws when it
    /// changes, and takes typed commands: click &lt;button text&gt;, key / hold / release &lt;KeyCode&gt;,
    /// frames &lt;n&gt;, quit.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// These frames run after each command so the game can react before the next line is read.
        /// 30 frames at the engine's default 0.02 s step are 0.6 s of game time.
        /// </summary>
        const int Settle = 30;
        static string shown = "", message = "";

        public static int Main()
        {
            Engine.Reset("Men");
            Engine.UsePrefsFile("game.prefs");
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                Console.WriteLine($"== scene {scene.name} ==");
                Scenes.Build(scene.name);
            };
            Console.WriteLine("== scene Men ==");
            Scenes.Build("Men");
            Run(Settle);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // The split is at the first space only, so "click New Game" gives "click" and "New
                // Game".
                var parts = line.Trim().Split(' ', 2);
                string arg = parts.Length > 1 ? parts[1].Trim() : "";
                switch (parts[0].ToLowerInvariant())
                {
                    case "": break;
                    case "quit": return 0;
                    // A missing or unreadable count runs one frame.
                    case "frames": Run(int.TryParse(arg, out int n) ? n : 1); break;
                    case "click":
                        Engine.Click(arg);
                        // The click is run for one frame on its own first. Engine.Frame clears
                        // ClickHit at the start of every frame, so it must be read before the
                        // settling frames run.
                        Run(1);
                        if (!Engine.ClickHit) Console.WriteLine($"(no button \"{arg}\" on screen)");
                        Run(Settle);
                        break;
                    case "key":
                    case "hold":
                    case "release":
                        if (!Enum.TryParse(arg, true, out KeyCode key)) { Console.WriteLine($"(unknown key \"{arg}\")"); break; }
                        if (parts[0] == "key") Engine.Press(key); else if (parts[0] == "hold") Engine.Hold(key); else Engine.Release(key);
                        Run(Settle);
                        break;
                    default: Console.WriteLine("(commands: click <text>, key|hold|release <KeyCode>, frames <n>, quit)"); break;
                }
            }
            return 0;
        }

        /// <summary>Runs frames, printing the GUI's texts and the message line when they change.</summary>
        static void Run(int frames)
        {
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Frame();
                // Textures and empty texts are left out, and buttons are bracketed. A frame with
                // the label "Score" and the button "Quit" prints "Score | [Quit]".
                string now = string.Join(" | ", Engine.Drawn.Where(e => e.Kind != "Texture" && e.Text != "")
                    .Select(e => e.Kind == "Button" ? "[" + e.Text + "]" : e.Text));
                if (now != shown) Console.WriteLine("GUI: " + (now == "" ? "(nothing)" : now));
                shown = now;
                string msg = GameStat.MessageTimer > 0 ? GameStat.MessageLineText : "";
                // A message prints once when it appears or changes. A timed-out message counts as
                // empty, so the same text shown again later prints again.
                if (msg != message && msg != "") Console.WriteLine("Message: " + msg);
                message = msg;
            }
        }
    }
}
