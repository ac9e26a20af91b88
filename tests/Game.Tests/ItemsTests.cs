/*
 * Tests item, coin and world components from the two aliased assemblies. Each fact builds its
 * objects with the Scene helpers and steps simulated frames through Engine. It then checks the
 * shared static state in GameStat, PlayerPrefs, the drawn GUI output and the active scene. xUnit
 * makes a new instance per fact, so the constructor's Scene.Fresh runs before every fact. Some
 * statics are still reset by the facts themselves, such as FlyingNumbers.Timer,
 * InGameTime.ActiveHappenings and CoinsHandler.Item[2]. Facts that change scenes call OnLoad
 * before the triggering click or walk, so the target scene's objects exist once the load lands.
 */
extern alias part1;
extern alias part3;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using TakeItem = part1::TakeItem;
using InventoryUP = part1::InventoryUP;
using CoinsHandler = part1::CoinsHandler;
using ClickObject = part1::ClickObject;
using UpgradeEffect = part1::UpgradeEffect;
using FlyingNumbers = part1::FlyingNumbers;
using SignsController = part1::SignsController;
using NPCTalk = part1::NPCTalk;
using DoorOpen_Close = part1::DoorOpen_Close;
using WarpZone = part1::WarpZone;
using Inventory = part3::Inventory;
using StatsControl = part3::StatsControl;
using InGameTime = part3::InGameTime;
using RegionControl = part3::RegionControl;
using LevelGenerate = part3::LevelGenerate;
using ObjectInfo = part3::ObjectInfo;
using CorridorGenerate = part3::CorridorGenerate;
using ObjectAtRandPlace = part3::ObjectAtRandPlace;

namespace Game.Tests
{
    /// <summary>Jobs F1-F7 and G1-G8: items, economy and the world.</summary>
    public class ItemsTests
    {
        public ItemsTests() => Scene.Fresh();

        /// <summary>Builds the next scene's objects when the game loads it.</summary>
        static void OnLoad(string scene, System.Action build)
        {
            // The handler is declared as null first so the lambda can name itself and unsubscribe.
            // It removes itself on the first sceneLoaded event of any name, so build runs only if
            // that first load is the named scene.
            System.Action<UnityEngine.SceneManagement.Scene, LoadSceneMode> h = null;
            h = (s, m) => { SceneManager.sceneLoaded -= h; if (s.name == scene) build(); };
            SceneManager.sceneLoaded += h;
        }

        /// <summary>
        /// A 1x1 texture whose name is the only thing that matters: the F2 checks look for that
        /// name in brackets, such as "[Key]", in the drawn texture output.
        /// </summary>
        static Texture2D Pic(string name) => new Texture2D(1, 1) { name = name };

        [Fact]
        public void F1_TakeItem_collected_by_Click_adds_the_item_and_shows_it()
        {
            // The first entries of ItemsID and ItemsQuantity give 2 of item 3, which is what the
            // asserts read back. ItemID 7 is the counter in GameStat.ItemStat that marks this
            // pickup as taken.
            var item = Scene.Add<TakeItem>("Key", t =>
            {
                t.ItemName = new[] { "Key", "Ключ" };
                t.ItemsID = new[] { 3, 0 };
                t.ItemsQuantity = new[] { 2, 0 };
                t.ItemID = 7;
            });
            Engine.Frame();

            // Click is delivered by SendMessage, the same way the game's click code reaches
            // objects. The item is expected to hide itself afterwards.
            item.SendMessage("Click");

            Assert.Equal(2, GameStat.Item[3]);
            Assert.Equal("+ 2 Key", GameStat.MessageLineText);
            Assert.Equal(1, GameStat.ItemStat[7]);
            Assert.False(item.gameObject.activeSelf);
        }

        [Fact]
        public void F2_InventoryUP_button_opens_and_closes_the_grid_of_owned_items()
        {
            Scene.Add<InventoryUP>("Inventory", i => { i.InventoryType = part1::InTy.UseButton; i.ItemPic[3] = Pic("Key"); });
            // The arguments are count, then id, then name: CheckItem(3) later returns 2.
            InventoryUP.GiveItem(2, 3, "Key");
            var button = new Touch { position = new Vector2(115, 1080 - 474) }; // the button rect, touch y bottom-up
            bool KeyShown() => Scene.Drawn("Texture").Contains("[Key]");

            Engine.Frame();
            Assert.False(KeyShown());
            Engine.Touches.Add(button);
            Engine.Frame();
            Assert.True(KeyShown());
            Assert.Contains("2", Scene.Drawn("Label"));

            // The touch is released and ten idle frames pass before the second tap. The closing
            // assertions rely on that tap being read as a new press, not as a held one.
            Engine.Touches.Clear();
            Engine.Frames(10);
            Engine.Touches.Add(button);
            Engine.Frame();
            Assert.False(KeyShown());
            // Closing the grid leaves the stock untouched, and the message line then holds "Key +
            // 2".
            Assert.Equal(2, InventoryUP.CheckItem(3));
            Assert.Equal("Key + 2", GameStat.MessageLineText);
        }

        [Fact]
        public void F2_InventoryUP_pages_reach_every_owned_item_in_one_row_and_in_two()
        {
            Scene.Add<InventoryUP>("Inventory", i => { i.InventoryType = part1::InTy.UseButton; i.OneLineInvent = true; i.ItemPic[25] = Pic("Last"); });
            for (int id = 1; id <= 25; id++) GameStat.Item[id] = 1;
            // One full tap: press for a frame, release, then wait ten frames so the next tap
            // counts separately.
            void Tap(Vector2 at) { Engine.Touches.Add(new Touch { position = at }); Engine.Frame(); Engine.Touches.Clear(); Engine.Frames(10); }
            Tap(new Vector2(115, 1080 - 474));                // the button
            // With 4 cells a page, counting pages from 0, the 25th item (index 24) is on page 24 /
            // 4 = 6. So six taps of the arrow reach it.
            for (int page = 0; page < 6; page++) Tap(new Vector2(1700, 1080 - 100)); // the right arrow
            Assert.Contains("[Last]", Scene.Drawn("Texture"));  // the 25th owned item, on page 6 of 4 cells

            // The scene is reset mid-fact to try the two-row layout. GameStat.Item is filled again
            // below, so both halves start from owned items.
            Scene.Fresh();
            Scene.Add<InventoryUP>("Inventory", i => { i.InventoryType = part1::InTy.UseButton; i.ItemPic[40] = Pic("Last"); });
            for (int id = 1; id <= 40; id++) GameStat.Item[id] = 1;
            Tap(new Vector2(115, 1080 - 474));
            // In the two-row layout the right arrow is tapped at a different height than in the
            // one-row layout. The 40th item (index 39) falls on page 39 / 8 = 4.
            for (int page = 0; page < 5; page++) Tap(new Vector2(1700, 1080 - 200));
            Assert.Contains("[Last]", Scene.Drawn("Texture"));  // the 40th, on the last page of 8 cells: page 4
        }

        [Fact]
        public void F3_Inventory_GiveItem_adds_and_names_the_item_from_its_table()
        {
            Scene.Add<Inventory>("Inventory", i => i.AllItems[5].NameTextLine = 1);
            Engine.Frame();

            Inventory.GiveItem(5, 3);
            Assert.Equal(3, GameStat.Item[5]);
            Assert.Equal("+3 Nothing interesting.", GameStat.MessageLineText);

            Inventory.GiveItem(6, 1); // no text line: added silently
            Assert.Equal(1, GameStat.Item[6]);
            // The message line is unchanged from the first gift, which shows that the second gift
            // wrote nothing there.
            Assert.Equal("+3 Nothing interesting.", GameStat.MessageLineText);
        }

        [Fact]
        public void F4_CoinsHandler_loads_coins_buys_refuses_and_saves_pending_coins()
        {
            // Coin 0 is stored under "CoinsTotal" with no suffix, while coin 3 uses "CoinsTotal3";
            // the second assert checks that the suffixed key loads.
            PlayerPrefs.SetFloat("CoinsTotal", 50); PlayerPrefs.SetFloat("CoinsTotal3", 7);
            Scene.Add<CoinsHandler>("Coins", c => { c.SaveMode = part1::SaveMd.GameSave; c.CantBuyUpgradeText = new[] { "Too expensive", "Дорого" }; });
            // Choosing SaveMd.GameSave is expected to set SaveModeS to 1.
            Assert.Equal(1, GameStat.SaveModeS);
            Assert.Equal(7, GameStat.CoinsTotal[3]);

            // BuyItem takes item, price and coin: 50 - 30 leaves 20. The second try needs 30 more
            // and is refused with the first CantBuyUpgradeText entry.
            CoinsHandler.BuyItem(4, 30, 0);
            CoinsHandler.BuyItem(4, 30, 0); // 20 left: refused
            Assert.Equal("Too expensive", GameStat.MessageLineText);
            Assert.Equal(1, CoinsHandler.Item[4]);
            // Buying saves the item's new level at once under "Item_" plus its id.
            Assert.Equal(1f, PlayerPrefs.GetFloat("Item_4"));

            // GiveCoin does not touch CoinsTotal[0] straight away: it stays 20 until SaveGame adds
            // the pending 5 (giving 25) and writes it to PlayerPrefs.
            GameStat.GiveCoin(5, 0);
            Assert.Equal(20, GameStat.CoinsTotal[0]);
            GameStat.SaveGame();
            Assert.Equal(25, GameStat.CoinsTotal[0]);
            Assert.Equal(25f, PlayerPrefs.GetFloat("CoinsTotal"));
        }

        [Fact]
        public void F5_ClickObject_trades_coins_by_upgrade_level_and_UpgradeEffect_pays_each_second()
        {
            // CoinsHandler.Item is static and outlives the scene reset, so upgrade 2 is zeroed
            // here and again at the end.
            CoinsHandler.Item[2] = 0;
            GameStat.CoinsTotal[0] = 3;
            // Three buys at price 1 use the 3 coins and raise upgrade 2 from 0 to level 3.
            for (int i = 0; i < 3; i++) CoinsHandler.BuyItem(2, 1, 0); // upgrade 2 to level 3
            GameStat.CoinsTotal[0] = 100;
            var tree = Scene.Add<ClickObject>("Tree", c => { c.UpgradeID = 2; c.IdAndPriseOfAlt = new Vector2(2, 400); c.GiveResID = 1; });
            Scene.Add<UpgradeEffect>("Mine", u => { u.UpgradeID = 2; u.AddPerSec = 5; u.LevelModifer = 0.5f; });
            Engine.Frame();
            // The first payment is 5 x 3 x 0.5 = 7.5, truncated to 7, so 100 becomes 107.
            Assert.Equal(107, GameStat.CoinsTotal[0]); // 5 x 3 x 0.5, truncated

            // The trade costs 400 - 3 x 100 = 100 from coin 0 and gives level + 1 = 4 of coin
            // GiveResID (1): 107 - 100 = 7.
            tree.SendMessage("Click"); // gives level+1 = 4 of coin 1 for 400 - 3x100
            Assert.Equal(4, GameStat.CoinsTotal[1]);
            Assert.Equal(7, GameStat.CoinsTotal[0]);
            tree.SendMessage("Click"); // 7 < 100: nothing
            Assert.Equal(4, GameStat.CoinsTotal[1]);

            Engine.Frames(55);
            // After 55 more frames exactly one more payment of 7 has arrived: 7 + 7 = 14.
            Assert.Equal(14, GameStat.CoinsTotal[0]);
            CoinsHandler.Item[2] = 0;
        }

        [Fact]
        public void F6_FlyingNumbers_float_a_while_and_the_sign_shows_over_an_NPC_briefly()
        {
            // FlyingNumbers.Timer is static and outlives the scene reset, so leftover numbers from
            // earlier facts are cleared.
            System.Array.Clear(FlyingNumbers.Timer);
            Scene.Add<FlyingNumbers>("Numbers");
            Scene.Add<SignsController>("Signs", s => s.SignObject = Scene.Object("Sign"));
            var npc = Scene.Add<NPCTalk>("Trader", n => n.UseTalkSign = true, new Vector3(5, 0, 5));
            Engine.Frame();

            FlyingNumbers.ShowN(12);
            npc.SendMessage("ShowSign");
            Engine.Frame();
            Assert.Contains("+ 12", Scene.Drawn("Label"));
            Assert.True(SignsController.SignObjectS.activeSelf);
            // The sign is expected two units above the NPC's position (5, 0, 5).
            Assert.Equal(new Vector3(5, 2, 5), SignsController.SignObjectS.transform.position);

            // The sign is gone after 11 frames, while the number lasts until the 90 frames that
            // follow.
            Engine.Frames(11);
            Assert.False(SignsController.SignObjectS.activeSelf);
            Engine.Frames(90);
            Assert.DoesNotContain("+ 12", Scene.Drawn("Label"));
        }

        [Fact]
        public void F7_StatsControl_shows_an_item_count_for_a_while_after_it_changes()
        {
            var text = Scene.Object("Ammo text").AddComponent<TextMesh>();
            GameStat.Item[4] = 2;
            // In ShowWhenChanged mode the text follows item 4 from the start but stays hidden
            // until the count changes.
            Scene.Add<StatsControl>("Ammo", s => { s.WhatToSHow = StatsControl.ModeIW.Item; s.IndicatorMode = StatsControl.ModeI.ShowWhenChanged; s.ID = 4; s.TextObject = text; });
            Engine.Frames(13);
            Assert.Equal("= 2", text.text);
            Assert.False(text.gameObject.activeSelf);

            GameStat.Item[4] = 5;
            Engine.Frames(13);
            Assert.Equal("= 5", text.text);
            // The change from 2 to 5 makes the text visible; 200 frames later it hides again.
            Assert.True(text.gameObject.activeSelf);
            Engine.Frames(200);
            Assert.False(text.gameObject.activeSelf);
        }

        [Fact]
        public void G1_Doors_need_their_key_crates_give_once_and_a_level_door_leads_to_its_exit_point()
        {
            Scene.Add<part1::UMLang>("Script");
            var door = Scene.Add<DoorOpen_Close>("Door", d => { d.Door = part1::ModeD.OpenWithKey; d.KeyItemID = 9; });
            var crate = Scene.Add<DoorOpen_Close>("Crate", d => { d.Type = part1::ModeE.LootCrate; d.HowManyItemsToGive = 3; d.ItemIDToGive = 8; d.ItemName = new[] { "Ammo", "Патроны" }; });
            var gate = Scene.Add<DoorOpen_Close>("Gate", d => { d.Type = part1::ModeE.DoorToAnotherLevel; d.AnotherLevel = "Cellar"; d.IdOfDoor = 2; });
            Engine.Frame();

            door.SendMessage("Click"); // no key: stays shut
            Assert.Equal("Its locked", GameStat.MessageLineText);
            GameStat.Item[9] = 1;
            door.SendMessage("Click");
            // The crate is clicked twice but gives 3 ammo only once.
            crate.SendMessage("Click");
            crate.SendMessage("Click");
            Engine.Frames(60);
            // The door eases open over 60 frames. The range allows an angle just short of 90, and
            // slightly over it.
            Assert.InRange(door.transform.eulerAngles.y, 85f, 90.5f);
            Assert.Equal(3, GameStat.Item[8]);

            GameObject player = null;
            // The Cellar objects are built by the sceneLoaded handler. So the player and exit
            // point exist only once the new scene is active.
            OnLoad("Cellar", () =>
            {
                player = Scene.Object("Player", default, "Player");
                var exit = Scene.Object("Exit 2", new Vector3(4, 0, 7));
                Scene.Add<part3::EventHandler>("Script", e => e.ExitPoints[2] = exit.transform);
            });
            gate.SendMessage("Click");
            // The gate records its IdOfDoor before the scene change. After the player is placed at
            // exit 2 the value goes back to -1.
            Assert.Equal(2, GameStat.LastEnteredDoor);
            Engine.Frames(2);
            Assert.Equal("Cellar", SceneManager.GetActiveScene().name);
            Assert.Equal(new Vector3(4, 0, 7), player.transform.position);
            Assert.Equal(-1, GameStat.LastEnteredDoor);
        }

        [Fact]
        public void G2_WarpZone_loads_its_level_when_the_player_walks_in_and_does_not_bounce_back()
        {
            // The player starts at the origin, outside the warp at x = 10, so nothing loads in the
            // first two frames.
            var player = Scene.Object("Player", default, "Player");
            Scene.Add<WarpZone>("Warp", w => { w.LevelToLoad = "Cave"; w.EntrNo = 1; }, new Vector3(10, 0, 0));
            GameObject arrived = null;
            OnLoad("Cave", () =>
            {
                arrived = Scene.Object("Player", default, "Player");
                var exit = Scene.Object("Exit 1", new Vector3(20, 0, 5));
                Scene.Add<part3::EventHandler>("Script", e => e.ExitPoints[1] = exit.transform);
                // The way-back warp sits exactly on exit point 1. The fact checks that arriving
                // there leaves the player in Cave.
                Scene.Add<WarpZone>("Way back", w => w.LevelToLoad = "Level1", new Vector3(20, 0, 5));
            });
            Engine.Frames(2);
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);

            // Moving to x = 9 puts the player inside the warp zone. EntrNo 1 is then stored as the
            // last entered door.
            player.transform.position = new Vector3(9, 0, 0);
            Engine.Frame();
            Assert.Equal(1, GameStat.LastEnteredDoor);
            Assert.Equal(0, GameStat.LastEnteredDunDoor);
            Engine.Frames(30);
            Assert.Equal("Cave", SceneManager.GetActiveScene().name);
            Assert.Equal(new Vector3(20, 0, 5), arrived.transform.position);
            Assert.Equal(-1, GameStat.LastEnteredDoor);
        }

        [Fact]
        public void G3_InGameTime_runs_the_clock_and_sun_rolls_happenings_and_stops_in_conversation()
        {
            System.Array.Clear(InGameTime.ActiveHappenings);
            var sun = Scene.Object("Sun").AddComponent<Light>();
            // 86398 s is 2 s before the 86400 s of a full day. Region is empty so no region rules
            // interfere.
            GameStat.CurSeconds = 86398; GameStat.Day = 0; GameStat.RegionName = "";
            // SpeedOfTime 100 makes one frame advance the clock 2 s. A chance of 100 makes
            // happening 0 fire at the day change, while happening 1 is left alone.
            Scene.Add<InGameTime>("Clock", t => { t.SpeedOfTime = 100; t.Happenings[0].ActivationChance = 100; });
            Engine.Frame(); // +2 s: past midnight
            Assert.Equal(1, GameStat.Day);
            Assert.Equal(0f, GameStat.CurSeconds);
            Assert.True(InGameTime.ActiveHappenings[0]);
            Assert.False(InGameTime.ActiveHappenings[1]);

            // 6 x 3600 + 10 x 240 - 2 = 23998 s; one frame adds 2 s to reach 24000 s (6:40). At
            // 86400 / 360 = 240 s a degree, 2400 s past 6:00 is 10 degrees.
            GameStat.CurSeconds = 6 * 3600 + 10 * 240 - 2;
            Engine.Frame(); // the sun 10 degrees up: half light
            Assert.Equal(6, GameStat.Hour);
            Assert.Equal(0.5f, sun.intensity, 3);
            Assert.Equal(10f, sun.transform.eulerAngles.x, 2);

            // A nonzero ConvState stops time: timeScale goes to 0 and the clock holds its value
            // until ConvState is back to 0.
            GameStat.ConvState = 5;
            Engine.Frame();
            float at = GameStat.CurSeconds;
            Engine.Frames(5);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(at, GameStat.CurSeconds);
            GameStat.ConvState = 0;
            Engine.Frames(2);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(GameStat.CurSeconds > at);

            // SkyMovementMode is static, so it is set back right after the run to keep other facts
            // on SameAsTime.
            InGameTime.SkyMovementMode = InGameTime.ModeT.FastMovement;
            Engine.Frames(500);                               // 10 s: past a fast day of 8.64 s
            InGameTime.SkyMovementMode = InGameTime.ModeT.SameAsTime;
            Assert.InRange(GameStat.SunPosition, -90f, 270f);
        }

        [Fact]
        public void G4_RegionControl_sets_the_region_fog_and_calls_once_per_entry()
        {
            // Fog and region name are global render and game state, so they are reset before the
            // check.
            RenderSettings.fog = false;
            GameStat.RegionName = "";
            var player = Scene.Object("Player", default, "Player");
            var lights = Scene.Object("Dungeon lights");
            var probe = Scene.Object("Story").AddComponent<Probe>();
            var region = Scene.Add<RegionControl>("Crypt", r =>
            {
                r.RegionType = RegionControl.Type.Dungeon; r.RegionName = "Dungeon";
                r.RegionOnly = lights; r.ObjectToCall = probe.gameObject; r.CallText = "Ping";
            }, new Vector3(0, 0, 20));
            region.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
            Engine.Frame();
            Assert.False(lights.activeSelf);
            Assert.Equal("", GameStat.RegionName);

            player.transform.position = new Vector3(2, 1, 21);
            Engine.Frames(3);
            Assert.Equal("Dungeon", GameStat.RegionName);
            Assert.True(lights.activeSelf);
            Assert.True(RenderSettings.fog);
            Assert.Equal(50f, RenderSettings.fogEndDistance);
            // On entry the region sends CallText to ObjectToCall once. The probe records it as
            // "Ping0".
            Assert.Equal(new[] { "Ping0" }, probe.Got);

            player.transform.position = Vector3.zero;
            Engine.Frame();
            player.transform.position = new Vector3(2, 1, 21);
            Engine.Frame();
            // Leaving and entering again counts as a new entry and gives a second call.
            Assert.Equal(2, probe.Got.Count);
        }

        /// <summary>
        /// The tile is parked at y = -500, out of the playing area. Its scale of 15 sets the
        /// 15-unit cell size that the G5 fact decodes positions with. All four sides share one tag
        /// and one accept list.
        /// </summary>
        static GameObject Tile(string name, string side, params string[] accepts)
        {
            var go = Scene.Object(name, new Vector3(0, -500, 0));
            go.transform.localScale = new Vector3(15, 1, 15);
            go.AddComponent<MeshRenderer>();
            var info = go.AddComponent<ObjectInfo>();
            info.OwnSideUp = info.OwnSideDown = info.OwnSideLeft = info.OwnSideRight = side;
            info.ConnectWithUp = info.ConnectWithDown = info.ConnectWithLeft = info.ConnectWithRight = accepts;
            return go;
        }

        [Fact]
        public void G5_LevelGenerate_fills_the_cells_around_the_player_with_matching_tiles_and_a_fixed_road()
        {
            // A fixed seed makes the random tile choice repeat on every run.
            Random.InitState(1);
            Scene.Object("Player", default, "Player");
            // Grass accepts grass and water, while Water accepts only grass, so no two water tiles
            // may touch.
            var kit = Scene.Add<part3::GenCollection>("Kit", g => g.TileObjects = new[] { Tile("Grass", "g", "g", "w"), Tile("Water", "w", "g") });
            var gen = Scene.Add<LevelGenerate>("Generator", l => { l.GenCollection = kit.gameObject; l.LocationSize = 30; });
            var road = Tile("Road", "r", "g");
            Scene.Add<part3::PreGenObject>("Road start", p => { p.GenObject = road; p.CoordinateX = 1; p.FillAllXLine = true; p.LGenerate = gen; });
            Engine.Frames(100);

            var cells = gen.transform.Cast<Transform>().ToDictionary(
                t => (Mathf.RoundToInt((t.position.x - 7.5f) / 15), Mathf.RoundToInt((t.position.z - 7.5f) / 15)), t => t.name);
            Assert.Equal(25, gen.transform.childCount); // cells -2..2 on both axes, one tile each
            Assert.Equal(25, cells.Count);
            Assert.All(cells, c => Assert.Equal(c.Key.Item1 == 1, c.Value == "Road(Clone)")); // the fixed line X = 1
            Assert.Contains("Water(Clone)", cells.Values);
            // Checking only the right and upper neighbour of each water cell covers every adjacent
            // pair once.
            foreach (var c in cells.Where(c => c.Value == "Water(Clone)"))
            {
                Assert.NotEqual("Water(Clone)", cells.GetValueOrDefault((c.Key.Item1 + 1, c.Key.Item2)));
                Assert.NotEqual("Water(Clone)", cells.GetValueOrDefault((c.Key.Item1, c.Key.Item2 + 1)));
            }

            for (int x = 0; x < 1500; x += 10) gen.FindZone(x, 0); // 150 zones of 10 tiles: past the first 100 slots
            gen.FindZone(1395, 0);
            // DetectedZone is read between the calls because each FindZone call overwrites it.
            int zone = gen.DetectedZone;
            gen.FindZone(1400, 0);
            Assert.Equal(zone, gen.DetectedZone);             // found again, not made anew
        }

        [Fact]
        public void G6_CorridorGenerate_stacks_floors_along_its_axis_and_numbers_them()
        {
            // A fixed seed keeps the generated corridor the same on every run.
            Random.InitState(3);
            var player = Scene.Object("Player", default, "Player");
            var lobby = Scene.Object("Lobby");
            // The lobby's height of 4 sets the floor spacing: floors are expected at y = 4n for n
            // from -10 to 9, skipping 0, the lobby itself.
            lobby.transform.localScale = new Vector3(10, 4, 10);
            lobby.AddComponent<MeshRenderer>();
            var floor = Scene.Object("Floor", new Vector3(0, -500, 0));
            floor.AddComponent<TextMesh>();
            floor.AddComponent<part3::IIIDText>();
            var stairs = Scene.Add<CorridorGenerate>("Stairs", c =>
            {
                c.StartObject = lobby; c.GenOrientation = CorridorGenerate.GenO.VerticalY; c.FirstRoom = 20;
                c.PartsToGenerate = new[] { new CorridorGenerate.CorGen { ObjectGen = floor } };
            });
            Engine.Frames(300);

            var floors = Engine.Live().Where(g => g.name == "Floor(Clone)").ToList();
            Assert.Equal(Enumerable.Range(-10, 20).Where(n => n != 0).Select(n => n * 4f), floors.Select(f => f.transform.position.y).OrderBy(y => y));
            // Each label is y / 4 + FirstRoom, so the floor at y = -40 reads 10 and the one at y =
            // 36 reads 29.
            Assert.All(floors, f => Assert.Equal(((int)f.transform.position.y / 4 + 20).ToString(), f.GetComponent<TextMesh>().text));

            player.transform.position = new Vector3(0, 9, 0);
            Engine.Frame();
            // A player at y = 9 is 9 / 4 = 2.25 floors up, which gives floor index 2, not its
            // label number.
            Assert.Equal(2f, stairs.GetPlayerRoomOrFloor());
        }

        [Fact]
        public void G7_Random_placers_put_each_object_somewhere_and_show_one_of_a_set()
        {
            var places = new[] { new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0) };
            var boxes = Enumerable.Range(0, 3).Select(i => Scene.Object("Box" + i, new Vector3(0, 9, 0))).ToArray();
            Scene.Add<ObjectAtRandPlace>("Placer", p =>
            {
                p.PossiblePlaces = places.Select(v => Scene.Object("Place", v)).ToArray();
                p.PossibleObjects = boxes;
            });
            var one = Enumerable.Range(0, 3).Select(i => Scene.Object("Chest" + i)).ToArray();
            Scene.Add<part1::RandomObject>("Chest", r => { r.RandomMode = part1::RMod.OneFromAll; r.AllPossible = one; });
            var always = Scene.Add<part1::RandomObject>("Barrel", r => r.ChanseOnAppear = 100);
            var sets = Enumerable.Range(0, 20).Select(i =>
            {
                var things = Enumerable.Range(0, 10).Select(k => Scene.Object("Thing")).ToArray();
                Scene.Add<part3::RandomObject>("Spot", r =>
                {
                    for (int k = 0; k < 10; k++) { r.AllObjects[k].ObjectToShow = things[k]; r.AllObjects[k].ChanceToAppear = 10; }
                }, new Vector3(i, 0, 0));
                return things;
            }).ToList();
            Engine.Frame();

            // Sorting both lists by x shows that the three boxes took the three places, one each.
            Assert.Equal(places.OrderBy(v => v.x), boxes.Select(b => b.transform.position).OrderBy(v => v.x));
            Assert.Single(one, c => c.activeSelf);
            Assert.True(always.gameObject.activeSelf);
            // Each spot has ten objects at 10 each, and the fact expects exactly one shown per
            // spot in all 20 spots.
            Assert.All(sets, things => Assert.Single(things, t => t.activeSelf)); // chances summing to 100: always one
        }

        [Fact]
        public void G8_TouchControlsKit_Axis_rounds_to_three_decimals_and_reads_0_when_disabled()
        {
            var axis = new part3::TouchControlsKit.Axis();
            axis.SetValue(0.12345f);
            // 0.12345 keeps three decimals, giving 0.123.
            Assert.Equal(0.123f, axis.value);
            axis.enabled = false;
            axis.SetValue(0.5f);
            Assert.Equal(0f, axis.value);
        }
    }
}
