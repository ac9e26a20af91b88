extern alias part1;
extern alias part3;
using UnityEngine;
using AllGUI = part3::AllGUI;

namespace Host
{
    /// <summary>Builds the objects of a scene the way Unity loaded them: each object is filled while
    /// inactive (its Inspector values), then switched on, so Awake sees those values.</summary>
    public static class Scenes
    {
        /// <summary>The one plain play scene that stands for every level the game loads.</summary>
        public const string PlayScene = "Game";

        public static void Build(string scene)
        {
            if (scene == "Men") Menu(); else Play();
        }

        static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.SetParent(parent, false);
            go.SetActive(false);
            return go;
        }

        static T Add<T>(GameObject go, System.Action<T> inspector = null) where T : Component
        {
            var c = go.AddComponent<T>();
            inspector?.Invoke(c);
            return c;
        }

        /// <summary>The scene-wide scripts both scenes share, on the object NPCTalk finds as "Script".</summary>
        static GameObject Scripts()
        {
            var script = Make("Script");
            Add<part1::UMStats>(script, s =>
            {
                s.MainSceneName = PlayScene;
                s.MainMenuName = "Men";
                s.SaveGameAtStart = part1::SaveGS.SaveFirstLocation;
            });
            Add<part1::UMLang>(script);
            Add<part1::UMSounds>(script);
            return script;
        }

        static AllGUI.Buttons Button(AllGUI.ModeButton mode, float y, string english, string russian)
        {
            var b = new AllGUI.Buttons { Mode = mode, ShowOnMenState = 0, Position = new Vector2(0.35f, y), Size = new Vector2(0.3f, 0.1f) };
            b.ButtonText[0] = english; b.ButtonText[1] = russian;
            return b;
        }

        static void Menu()
        {
            Add<Camera>(Make("Main Camera", "MainCamera")).gameObject.SetActive(true);
            var store = Make("Store");
            Add<part3::Purchaser>(store);
            var scanner = Make("Scanner");
            var script = Scripts();
            Add<part1::MainMen>(script, m => m.ShowTopScore = true);
            // Menu state 0 (set by 003 EventHandler on entering "Men") holds New Game / Continue,
            // Quit and the way to MainMen's options (state 2); MainMen's Back leads to its own menu
            // (state 1) with its own New Game.
            var play = Button(AllGUI.ModeButton.NewGameOrContinue, 0.4f, "Continue", "Продолжить");
            play.ButtonTextAlt[0] = "New Game"; play.ButtonTextAlt[1] = "Новая игра";
            var options = Button(AllGUI.ModeButton.ChangeMenState, 0.7f, "Options", "Настройки");
            options.SetMenState = 2;
            Add<AllGUI>(script, g => g.AllButtons = new[] { play, Button(AllGUI.ModeButton.QuitApp, 0.55f, "Quit", "Выход"), options });
            Add<part1::EventHandler>(script, e => e.ButtionsCl[3] = store);
            Add<part3::EventHandler>(script, e => e.ObjectsDep[2] = scanner);
            store.SetActive(true);
            script.SetActive(true);
        }

        static void Play()
        {
            var player = Make("Player", "Player");
            Add<CharacterController>(player);
            Add<part3::FPSPlayer>(player);
            Add<part1::CharacterInteractor>(player);
            var camera = Make("Main Camera", "MainCamera", player.transform);
            camera.transform.localPosition = new Vector3(0, 1.6f, 0);
            Add<Camera>(camera);
            camera.SetActive(true);
            player.SetActive(true);

            // The ground under the player's feet (the controller's bottom is at y -1), so a jump
            // comes down.
            var floor = Make("Floor");
            floor.transform.position = new Vector3(0, -1.5f, 0);
            floor.transform.localScale = new Vector3(200, 1, 200);
            Add<BoxCollider>(floor);
            floor.SetActive(true);

            // A sign a few steps ahead, with a tag CharacterInteractor knows: walking up to it
            // brings up the interact button.
            var sign = Make("Sign", "Comment");
            sign.transform.position = new Vector3(0, 1.6f, 6);
            Add<BoxCollider>(sign);
            sign.SetActive(true);

            var script = Scripts();
            Add<AllGUI>(script, g => g.AllButtons = new AllGUI.Buttons[0]);
            Add<part1::InGameMen>(script, m => m.InGameSaveOption = true);
            Add<part3::InGameTime>(script);
            Add<part1::EventHandler>(script);
            Add<part3::EventHandler>(script);
            script.SetActive(true);
        }
    }
}
