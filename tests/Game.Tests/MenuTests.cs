/*
 * Tests the menu, GUI, dialog, sound, ad, site-lock and purchase components through simulated
 * clicks, key presses and frames. Each fact checks the drawn labels, GameStat and other static
 * fields, PlayerPrefs and the active scene. The constructor starts each fact in a fresh "Men"
 * scene. Some facts rebuild a whole hosted scene with Scene.Hosted or Host.Scenes.Build, or reset
 * again mid-fact. Facts that change statics beyond the scene reset, such as Skills, UMSounds,
 * Advertisement.shown or the site lock flags, set them first. Where needed they put them back in a
 * finally block.
 */
extern alias part1;
extern alias part3;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using AdRandom = part3::AdRandom;
using AllGUI = part3::AllGUI;
using Carousel = part3::Carousel;
using CoinsHandler = part1::CoinsHandler;
using EventHandler = part1::EventHandler;
using IIIDText = part3::IIIDText;
using Localization = part3::Localization;
using MainMen = part1::MainMen;
using Md = part1::Md;
using PlatformDependent = part3::PlatformDependent;
using Purchaser = part3::Purchaser;
using ReplyAndAnswers = part1::ReplyAndAnswers;
using ShowToCam = part3::ShowToCam;
using TargPlat = part1::TargPlat;
using UMLang = part1::UMLang;
using UMStats = part1::UMStats;
using UniButton = part1::UniButton;

namespace Game.Tests
{
    /// <summary>Jobs B1-B14: menus, GUI, settings, sound, ads, site lock and purchases.</summary>
    public class MenuTests
    {
        public MenuTests() => Scene.Fresh("Men");

        /// <summary>
        /// Adds a camera tagged MainCamera, for facts whose components draw or project through the
        /// main camera.
        /// </summary>
        static Camera MainCamera(Vector3 position = default) => Scene.Add<Camera>("Main Camera", null, position, "MainCamera");

        [Fact]
        public void B1_Main_menu_shows_the_top_score_switches_language_loads_the_save_and_exits()
        {
            // The stored top score 40 appears as "Score:40". A save slot with a saved scene name
            // adds the Continue button.
            PlayerPrefs.SetInt("TopScore0", 40);
            PlayerPrefs.SetInt("SaveSlot", 1); PlayerPrefs.SetString("SavedSceneName", "Game");
            Host.Scenes.Build("Men");
            Engine.Frames(2);
            Assert.Equal(new[] { "Score:40", "Options", "Quit", "Continue" }, Scene.Drawn());

            Engine.Click("Options"); Engine.Frames(2);
            // Clicking the language button switches to the other language, so every label after it
            // is in Russian.
            Engine.Click("English"); Engine.Frames(2);
            Assert.Equal(new[] { "Счет:40", "Язык", "Русский", "Назад" }, Scene.Drawn());
            Engine.Press(KeyCode.Escape); Engine.Frame();     // back to MainMen's menu
            Engine.Press(KeyCode.Escape); Engine.Frame();     // the same Escape must not also quit
            Assert.False(Engine.QuitRequested);
            // Ten frames pass before the main menu's own buttons are read.
            Engine.Frames(10);
            Assert.Equal(new[] { "Счет:40", "Новая Игра", "Загрузить", "Опции", "Выход" }, Scene.Drawn());
            Engine.Click("Выход"); Engine.Frame();
            Assert.True(Engine.QuitRequested);

            Engine.Click("Загрузить"); Engine.Frame();
            // Loading sets MenState to 100 and opens the scene named in SavedSceneName.
            Assert.Equal(100, GameStat.MenState);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void B1_Main_menu_New_Game_starts_a_new_game_in_the_main_scene()
        {
            Scene.Hosted("Men");
            // A leftover score of 5 must be cleared by New Game.
            GameStat.CurrScore[0] = 5;
            Engine.Frames(2);
            Engine.Click("Options"); Engine.Frames(2);
            Engine.Click("Back"); Engine.Frames(2);            // MainMen's own menu
            Engine.Click("New Game"); Engine.Frame();
            Assert.Equal(0, GameStat.CurrScore[0]);
            Assert.Equal(Host.Scenes.PlayScene, SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void B1_Ending_stores_a_new_top_score_that_the_main_menu_shows()
        {
            // The ending runs in its own scene, and EventHandler gets the label and object slots
            // it fills there.
            Scene.Fresh("Ending");
            GameObject Label(string name) => Scene.Add<UniButton>(name).gameObject;
            Scene.Add<EventHandler>("Script", e =>
            {
                e.ButtionsCl[0] = Label("Items"); e.ButtionsCl[4] = Label("Score");
                e.ObjectsDep[1] = Scene.Object("No revive"); e.ObjectsDep[2] = Scene.Object("Revive");
                e.ObjectsDep[3] = Label("Respawns");
            });
            GameStat.CurrScore[0] = 70;
            GameStat.MenState = 465794;                       // the ending's "back to menu" code
            Engine.Frame();
            Assert.Equal("Men", SceneManager.GetActiveScene().name);

            // The menu is built by hand in the loaded Men scene. It then shows the score of 70
            // that the ending saved as top score.
            Scene.Add<UMStats>("Stats"); Scene.Add<UMLang>("Lang");
            Scene.Add<MainMen>("Menu", m => m.ShowTopScore = true);
            Engine.Frame();
            Assert.Contains("Score:70", Scene.Drawn());
        }

        [Fact]
        public void B2_AllGUI_new_game_shows_loading_then_the_play_scene_and_continue_after_a_save()
        {
            Scene.Hosted("Men");
            // The first AllGUI button now costs 3 of coin 1. With none owned, New Game is refused
            // with the "Not Enough of Influence" text.
            Object.FindObjectOfType<AllGUI>().AllButtons[0].PressingPrice = 3;
            Engine.Frames(2);
            Assert.Equal(new[] { "Score:0", "Options", "Quit", "New Game" }, Scene.Drawn());

            Engine.Click("New Game");                         // no influence yet
            Engine.Frames(2);
            Assert.Contains("Not Enough of Influence", Scene.Drawn("Label"));
            Assert.Equal("Men", SceneManager.GetActiveScene().name);

            GameStat.CoinsTotal[1] = 3;
            Engine.Click("New Game");
            Engine.Frames(2);
            Assert.Contains("Loading...", Scene.Drawn("Label"));
            Engine.Frames(5);
            Assert.Equal(Host.Scenes.PlayScene, SceneManager.GetActiveScene().name);
            // Starting the game spends the 3 coins.
            Assert.Equal(0, GameStat.CoinsTotal[1]);

            GameStat.SaveGame();
            SceneManager.LoadScene("Men");
            Engine.Frames(3);
            Engine.Click("Continue");
            Engine.Frames(8);
            Assert.Equal(Host.Scenes.PlayScene, SceneManager.GetActiveScene().name);
            // Continue after a save loads the play scene and sets GoingToPlacePlayer.
            Assert.True(GameStat.GoingToPlacePlayer);

            // Clicking a label that no button draws must register no hit.
            Engine.Click("Nothing here");
            Engine.Frame();
            Assert.False(Engine.ClickHit);
        }

        [Fact]
        public void B3_Escape_pauses_with_continue_save_exit_and_death_shows_its_screen()
        {
            Scene.Hosted(Host.Scenes.PlayScene);
            Engine.Frames(2);
            Engine.Press(KeyCode.Escape); Engine.Frame();
            // Escape pauses by setting timeScale to 0 and draws the pause menu.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(new[] { "Pause", "Continue", "Save Game", "Exit" }, Scene.Drawn());

            // Continue restores time, and after 21 frames nothing is drawn.
            Engine.Click("Continue"); Engine.Frames(21);
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Scene.Drawn());

            Engine.Press(KeyCode.Escape); Engine.Frame();
            Engine.Click("Save Game"); Engine.Frame();
            // Save Game stores the current scene name under SavedSceneName.
            Assert.Equal(Host.Scenes.PlayScene, PlayerPrefs.GetString("SavedSceneName"));
            Engine.Click("Exit"); Engine.Frame();             // the pause menu's Exit restarts time
            Assert.Equal(("Men", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
            // The play scene is reloaded to test the death path from a running game.
            SceneManager.LoadScene(Host.Scenes.PlayScene); Engine.Frames(2);

            // With PlayerHP at 0 the death screen replaces the pause menu. Its Exit stores the
            // score 30 as TopScore0 and returns to Men.
            GameStat.CurrScore[0] = 30; GameStat.PlayerHP = 0;
            Engine.Click("Exit"); Engine.Frame();
            Assert.Equal(new[] { "Death", "Exit" }, Scene.Drawn());
            Assert.Equal(30, PlayerPrefs.GetInt("TopScore0"));
            Assert.Equal("Men", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void B4_UniButton_shows_by_menu_state_and_its_new_game_button_starts_the_main_scene()
        {
            Scene.Add<UMStats>("Stats", s => s.MainSceneName = "Game");
            var quest = Scene.Object("Quest").AddComponent<Probe>();
            // Options has no AppearIfMenuStatus set and shows at the starting state. Pressing it
            // sets MenState to 2, where only Play shows.
            Scene.Add<UniButton>("Options", b => { b.ButtonName = "Options"; b.MenuStatusIfPressed = 2; b.ButtonWidth = 0.2f; b.ButtonHigh = 0.1f; });
            Scene.Add<UniButton>("Play", b => { b.ButtonName = "Play"; b.AppearIfMenuStatus = 2; b.Mode = Md.NewGame; b.ButtonWidth = 0.2f; b.ButtonHigh = 0.1f; });
            Engine.Frames(7);
            Assert.Equal(new[] { "Options" }, Scene.Drawn());

            Engine.Click("Options"); Engine.Frames(2);
            Assert.Equal(2, GameStat.MenState);
            Assert.Equal(new[] { "Play" }, Scene.Drawn());

            GameStat.mainQuest[0] = 5;
            // A NewGame button sends "Reset" to the quest object, clears mainQuest[0] and loads
            // MainSceneName.
            Engine.Click("Play"); Engine.Frame();
            Assert.Equal(new[] { "Reset" }, quest.Got);
            Assert.Equal(0, GameStat.mainQuest[0]);
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void B5_UMStats_sets_up_the_platform_and_scenes_and_answers_dialogs_by_button_and_key()
        {
            MainCamera(); Scene.Add<UMLang>("Lang");
            // Amazon is expected to map to TargPlatform 1. UMStats copies the main scene into
            // GameStat and the menu name into MMN.
            Scene.Add<UMStats>("Stats", s => { s.TargetPlatform = TargPlat.Amazon; s.MainSceneName = "Game"; s.MainMenuName = "Men"; });
            Scene.Add<ReplyAndAnswers>("Guard", r => { r.StartThisReply = 10; r.ReplyTextLang0 = "Halt!"; r.ButtonName_1[0] = "Friend"; r.ReplyIfPressed_1 = 11; });
            Scene.Add<ReplyAndAnswers>("Guard pass", r => { r.StartThisReply = 11; r.ReplyTextLang0 = "Pass."; r.PlayerCanLeave = true; });
            Assert.Equal(1, GameStat.TargPlatform);
            Assert.Equal("Game", GameStat.MainSceneName);
            Assert.Equal("Men", UMStats.MMN);

            // Setting ConvState to a reply's StartThisReply number opens that reply.
            GameStat.ConvState = 10; Engine.Frame();
            Assert.Contains("Halt!", Scene.Drawn("Label"));
            Assert.Equal(new[] { "1. Friend", "1" }, Scene.Drawn());

            // Answer 1 has ReplyIfPressed_1 = 11, which moves the talk to the guard's second
            // reply.
            Engine.Click("1. Friend"); Engine.Frames(2);
            Assert.Contains("Pass.", Scene.Drawn("Label"));
            // PlayerCanLeave adds the numbered Leave answer.
            Assert.Equal(new[] { "5. Leave" }, Scene.Drawn());
            Engine.Press(KeyCode.Alpha5); Engine.Frame();    // too soon after the last answer
            Assert.Equal(11, GameStat.ConvState);
            // After 15 frames the same key is accepted and ends the talk, setting ConvState to 0.
            Engine.Frames(15);
            Engine.Press(KeyCode.Alpha5); Engine.Frame();
            Assert.Equal(0, GameStat.ConvState);
        }

        [Fact]
        public void B6_Skills_button_opens_the_panel_and_Escape_closes_it_and_runs_time()
        {
            // Skills keeps Shown and PressDelay in statics, so both are set before the panel is
            // built.
            part1::Skills.Shown = false; part1::Skills.PressDelay = 10;
            Scene.Add<UMStats>("Stats"); Scene.Add<UMLang>("Lang");
            Scene.Add<part1::Skills>("Skills");
            // Eleven frames pass PressDelay of 10, so the click below is accepted.
            Engine.Frames(11);
            Engine.ClickAt(new Vector2(100, 250)); Engine.Frame();
            // The extra frame lets the opened panel draw.
            Engine.Frame();
            Assert.Contains("Stats", Scene.Drawn());

            GameStat.TimeStat = 0;
            Engine.Press(KeyCode.Escape); Engine.Frame();
            Assert.False(part1::Skills.Shown);
            // Closing with Escape also sets TimeStat to 1.
            Assert.Equal(1, GameStat.TimeStat);
            Assert.DoesNotContain("Stats", Scene.Drawn());
        }

        [Fact]
        public void B7_StatShow_draws_its_value_at_its_states_and_Stars_hide_below_their_points()
        {
            // Level 2 has a saved score of 50.
            PlayerPrefs.SetInt("LevelScore_2", 50);
            Scene.Add<CoinsHandler>("Coins");
            var stars = new[] { Scene.Object("Star1"), Scene.Object("Star2"), Scene.Object("Star3") };
            // Against thresholds 10, 50 and 90, a score of 50 earns the first two stars but not
            // the third.
            Scene.Add<part1::Stars>("Stars", s => { s.ShowOnQuest = 2; s.PoitsForStars = new Vector3(10, 50, 90); s.StarObjects = stars; });
            // ShowAtStat set to 5 in all ten slots makes the value draw only at MenState 5.
            var stat = Scene.Add<part1::StatShow>("Coins shown", s => s.ShowAtStat = Enumerable.Repeat(5, 10).ToArray());
            Engine.Frame();
            Assert.Equal(new[] { true, true, false }, stars.Select(s => s.activeSelf));
            Assert.Empty(Scene.Drawn("Label"));

            GameStat.MenState = 5;
            // GetVal gives the value to draw, and at state 5 it shows as "42".
            stat.SendMessage("GetVal", 42); Engine.Frame();
            Assert.Equal(new[] { "42" }, Scene.Drawn("Label"));
        }

        [Fact]
        public void B8_FloatingTxt_labels_its_object_while_the_camera_sees_it()
        {
            MainCamera(); Scene.Add<UMStats>("Stats");
            var sign = Scene.Add<part1::FloatingTxt>("Sign", f =>
            {
                f.FloatingTextENG = "Shop"; f.FloatingTextRUS = "Магазин";
                f.gameObject.AddComponent<MeshRenderer>();
            }, new Vector3(0, 0, 5));
            Engine.Frame();
            Assert.Equal(new[] { "Shop" }, Scene.Drawn("Label"));
            // The sign lies straight ahead of the camera, so its label is centred at x = 960, half
            // of a 1920-wide screen.
            Assert.Equal(960f, Engine.Drawn.Single().Rect.x, 1);

            GameStat.Lang = 1; Engine.Frame();
            Assert.Equal(new[] { "Магазин" }, Scene.Drawn("Label"));
            // Behind the camera the sign is out of view and gets no label.
            sign.transform.position = new Vector3(0, 0, -5); Engine.Frame();
            Assert.Empty(Scene.Drawn("Label"));
        }

        [Fact]
        public void B9_Menu_cameras_ease_to_the_state_view_and_the_carousel_turns()
        {
            var cam = MainCamera().transform;
            var options = Scene.Object("Options view", new Vector3(10, 0, 0));
            var shop = Scene.Object("Shop view", new Vector3(0, 0, 10));
            Scene.Add<part1::CamMovment>("Cam moves", c => { c.CamPositions[0] = options.transform; c.MenStat[0] = 2; });
            Scene.Add<part3::MoveCamera>("Cam moves 3", c => { c.CamPositions[0].MenState = 3; c.CamPositions[0].SetPosition = shop.transform; });
            var items = new[] { Scene.Object("A"), Scene.Object("B"), Scene.Object("C") };
            var places = new[] { Scene.Object("Front", new Vector3(0, 0, 1)), Scene.Object("Right", new Vector3(1, 0, 1)), Scene.Object("Left", new Vector3(-1, 0, 1)) };
            var carousel = Scene.Add<Carousel>("Carousel", c => { c.Items = items; c.Places = places; c.ShowAtMenState = 4; });

            GameStat.MenState = 2; Engine.Frames(50);
            // After 50 frames the camera is past halfway to the options view at x = 10, but may
            // not have arrived yet.
            Assert.InRange(cam.position.x, 5f, 10f);
            GameStat.MenState = 3; Engine.Frames(50);
            Assert.InRange(cam.position.z, 5f, 10f);
            // State 3 moves the camera toward the shop view at z = 10 and away from x = 10.
            Assert.InRange(cam.position.x, 0f, 3f);

            GameStat.MenState = 4; GameStat.SubMenState = 1;
            // At MenState 4 the carousel accepts a Change of 2. The first three generated items
            // are then expected to show only the second and third, placed as checked below.
            carousel.SendMessage("Change", 2); Engine.Frame();
            var shown = carousel.GeneratedItems.Take(3).ToArray();
            Assert.Equal(new[] { false, true, true }, shown.Select(g => g.activeSelf));
            Assert.Equal(places[0].transform.position, shown[2].transform.position);
            Assert.Equal(places[2].transform.position, shown[1].transform.position);
        }

        [Fact]
        public void B10_Texts_follow_the_language_the_word_table_and_the_conversation()
        {
            MainCamera(); Scene.Add<UMLang>("Lang");
            var words = Scene.Add<Localization>("Words", l =>
            {
                l.Words[0].DefaultLanguage = "Take";
                l.Words[0].LocalizationText[0].Language = SystemLanguage.English; l.Words[0].LocalizationText[0].Text = "Pick up";
            });
            // ShowToCam's button name "Take" matches word 0's default, so it is replaced by that
            // word's English text.
            var box = Scene.Add<ShowToCam>("Box", s => { s.LocalizationScript = words.gameObject; s.SendMessageAtButton[0].ButtonName = "Take"; });
            GameStat.Lang = 1;
            // ShowAtConvState -1 shows the text outside a conversation. With Lang 1 the sign uses
            // its second entry, and the line waits for ConvState 7, showing a single space until
            // then.
            var sign = Scene.Add<IIIDText>("Sign", t => { t.TextLangs = new[] { "Exit", "Выход" }; t.ShowAtConvState = -1; t.gameObject.AddComponent<TextMesh>(); });
            var line = Scene.Add<IIIDText>("Line", t => { t.TextLangs = new[] { "Hi", "Привет" }; t.ShowAtConvState = 7; t.gameObject.AddComponent<TextMesh>(); });
            Engine.Frame();
            Assert.Equal("Выход", UMLang.Exit);
            Assert.Equal("Pick up", box.SendMessageAtButton[0].ButtonName);
            Assert.Equal("Выход", sign.GetComponent<TextMesh>().text);
            Assert.Equal(" ", line.GetComponent<TextMesh>().text);

            GameStat.ConvState = 7;
            // Refresh with a number replaces the sign's text with that number.
            sign.SendMessage("Refresh", 12); Engine.Frame();
            Assert.Equal("12", sign.GetComponent<TextMesh>().text);
            Assert.Equal("Привет", line.GetComponent<TextMesh>().text);
        }

        [Fact]
        public void B11_UMSounds_plays_requested_clips_and_music_and_steps_the_volume()
        {
            // Volume, mute and the UMSounds volume are static or global, so they are set to known
            // values first.
            part1::UMSounds.SounVol = 1; AudioListener.volume = 1; GameStat.Mute = false;
            var pics = new[] { "mute", "low", "mid", "full" }.Select(n => new Texture2D(1, 1) { name = n }).ToArray();
            var sounds = Scene.Add<part1::UMSounds>("Sounds", s =>
            {
                s.GameSounds[3] = new AudioClip { name = "door" }; s.MainMenMusic = new AudioClip { name = "theme" };
                s.SoundChange = true; s.SoundPics = pics; s.Listener = s.gameObject.AddComponent<AudioListener>();
            });
            // PlaySound picks GameSounds[3], and the menu music plays on a looping source.
            GameStat.PlaySound = 3; Engine.Frame();
            Assert.True(part1::UMSounds.GameSoundsA[3].isPlaying);
            var music = GameObject.Find("Main Men Music").GetComponent<AudioSource>();
            Assert.True(music.isPlaying && music.loop);

            // Clicking the full-volume icon steps down to 0.6 and swaps the icon to mid.
            Engine.Click("[full]"); Engine.Frame(); Engine.Frame();
            Assert.Equal(0.6f, AudioListener.volume);
            Assert.Equal(new[] { "[mid]" }, Scene.Drawn());
            GameStat.Mute = true; Engine.Frame();
            Assert.Equal(0f, AudioListener.volume);
            GameStat.Mute = false;
        }

        [Fact]
        public void B12_Ads_show_once_at_their_menu_state_only_without_no_ads_and_platform_objects_go()
        {
            // The ad counter is static and is zeroed so the counts below start from 0.
            Advertisement.shown = 0;
            Scene.Add<UMStats>("Stats", s => s.TargetPlatform = TargPlat.WebAll);
            // On the WebAll platform the object with WebAll turned off is destroyed, and the one
            // with GooglePlay turned off stays.
            var webOnly = Scene.Add<PlatformDependent>("Web banner", p => p.GooglePlay = false).gameObject;
            var storeOnly = Scene.Add<PlatformDependent>("Store button", p => p.WebAll = false).gameObject;
            Scene.Add<AdRandom>("Ads", a => { a.ShowAtMenState = 3; a.Behavior = AdRandom.AdMode.ShowAlways; });
            GameStat.ConstantItems[0] = 1;                    // no-ads bought
            GameStat.MenState = 3; Engine.Frames(3);
            Assert.Equal(0, Advertisement.shown);
            Assert.True(webOnly != null);
            Assert.True(storeOnly == null);

            // With no-ads cleared, the ad shows once on entering state 3.
            GameStat.ConstantItems[0] = 0; Engine.Frames(3);
            Assert.Equal(1, Advertisement.shown);
            GameStat.MenState = 0; Engine.Frame();
            GameStat.MenState = 3; Engine.Frames(3);
            Assert.Equal(2, Advertisement.shown);             // ShowAlways: again on each return
        }

        [Fact]
        public void B13_SiteLock_locks_on_a_foreign_site_and_unlocks_on_an_allowed_one()
        {
            try
            {
                foreach (var (url, locked) in new[] { ("https://games.elsewhere.com/play", true), ("https://www.mysite.com/play", false) })
                {
                    Scene.Fresh("Men");
                    // The flags start opposite to the expected result, so each assertion shows the
                    // lock changing them.
                    GameStat.GameIsLocked = !locked; GameStat.Demo = !locked;
                    Application.absoluteURL = url;
                    var game = Scene.Object("Game"); var notice = Scene.Object("Locked notice");
                    Scene.Add<UMStats>("Stats", s => s.TargetPlatform = TargPlat.WebKong);
                    Scene.Add<part1::SiteLock>("Lock", l =>
                    {
                        l.AllowedSites[0] = "mysite"; l.DemoTrigger = true;
                        l.DeactivateIfLocked = game; l.ActivateIfLocked = notice;
                    });
                    Engine.Frame();
                    Assert.Equal(locked, GameStat.GameIsLocked);
                    Assert.Equal(locked, GameStat.Demo);
                    Assert.Equal(!locked, game.activeSelf);
                    Assert.Equal(locked, notice.activeSelf);
                }
            }
            finally { Application.absoluteURL = "http://localhost/"; GameStat.GameIsLocked = false; GameStat.Demo = false; }
        }

        [Fact]
        public void B14_Purchases_fail_unpaid_and_grant_when_the_store_pays()
        {
            var store = Scene.Add<Purchaser>("Store");
            // Without the fake store the purchase fails and grants nothing; only the logged reason
            // is checked.
            Purchaser.StoreObject.GetComponent<Purchaser>().BuyNonConsumable(0);
            Assert.Equal(0, GameStat.ConstantItems[0]);
            Assert.Contains("Purchaser: purchase failed: PaymentDeclined", Engine.Logs);

            // The fake store is switched on for the successful buys and off again in finally.
            StandardPurchasingModule.Instance().useFakeStoreAlways = true;
            try
            {
                Purchaser.StoreObject.GetComponent<Purchaser>().BuyNonConsumable(0);
                store.SendMessage("BuyConsumable", 0);
            }
            finally { StandardPurchasingModule.Instance().useFakeStoreAlways = false; }
            Assert.Equal(1, GameStat.ConstantItems[0]);
            Assert.Equal(1, GameStat.UsableItems[0]);
            // A consumable buy also writes its count to PlayerPrefs under "UsableItems" plus its
            // index.
            Assert.Equal(1, PlayerPrefs.GetInt("UsableItems0"));
        }
    }
}
