/*
 * Exercises the static game state and its helpers directly, checking both the fields and what ends
 * up in PlayerPrefs. Each test starts from Scene.Fresh, sets a few GameStat values, calls one
 * helper and then asserts the resulting fields, saved keys, scene changes or engine records. Probe
 * objects catch the messages that saves, loads, resets and broadcasts send to scene objects. Scene
 * loads requested by GameStat only happen when Engine.Frame runs, so tests step a frame before
 * checking the active scene.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>Jobs A1-A11: GameStat, GearBox, GLBox, Lang and the IAP helpers.</summary>
    public class SharedStateTests
    {
        /// <summary>
        /// The constructor runs before each test and resets the engine, GameStat and GearBox's
        /// finder.
        /// </summary>
        public SharedStateTests() => Scene.Fresh();

        [Fact]
        public void A1_SaveGame_writes_core_values_and_the_scene_then_tells_objects()
        {
            var probe = Scene.Object("Saver").AddComponent<Probe>();
            GameStat.PlayerHP = 42; GameStat.mainQuest[3] = 2; GameStat.Item[5] = 7;
            GameStat.PlayerO = Scene.Object("Player", new Vector3(1, 2, 3));

            GameStat.SaveGame();

            Assert.Equal(42f, PlayerPrefs.GetFloat("PlayerHP"));
            // Array entries are saved under keys built from the array name and the index, such as
            // mainQuest_3.
            Assert.Equal(2, PlayerPrefs.GetInt("mainQuest_3"));
            Assert.Equal(7, PlayerPrefs.GetInt("Item_5"));
            Assert.Equal("Level1", PlayerPrefs.GetString("SavedSceneName"));
            // The player's position is saved from GameStat.PlayerO, so PlayerZ is 3.
            Assert.Equal(3f, PlayerPrefs.GetFloat("PlayerZ"));
            Assert.Equal(new[] { "SaveGame" }, probe.Got);
        }

        [Fact]
        public void A2_LoadGame_brings_values_back_and_loads_the_saved_scene_at_frame_end()
        {
            GameStat.PlayerHP = 55; GameStat.sideQuest[1] = 4; GameStat.CurrentExp = 30;
            GameStat.SaveGame();
            GameStat.PlayerHP = 1; GameStat.sideQuest[1] = 0; GameStat.CurrentExp = 0;
            Engine.Reset("Men");
            // This save in the Men scene overwrites the stored scene name; the lines below then
            // write back the Level1 values that LoadGame should restore.
            GameStat.SaveGame(); // the menu has no save yet: prefs now name "Men"
            PlayerPrefs.SetString("SavedSceneName", "Level1");
            PlayerPrefs.SetFloat("PlayerHP", 55); PlayerPrefs.SetInt("sideQuest_1", 4); PlayerPrefs.SetInt("CurrentExp", 30);
            string loaded = null;
            System.Action<UnityEngine.SceneManagement.Scene, LoadSceneMode> onLoad = (s, m) => loaded = s.name;
            // sceneLoaded is a static event, so the handler is removed after the frame to keep it
            // from firing in later tests.
            SceneManager.sceneLoaded += onLoad;

            GameStat.LoadGame();
            // Right after LoadGame the values are restored, but the scene does not change until
            // the next frame.
            Assert.Equal("Men", SceneManager.GetActiveScene().name);
            Engine.Frame();
            SceneManager.sceneLoaded -= onLoad;

            Assert.Equal(55f, GameStat.PlayerHP);
            Assert.Equal(4, GameStat.sideQuest[1]);
            Assert.Equal(30, GameStat.CurrentExp);
            Assert.True(GameStat.GoingToPlacePlayer);
            Assert.Equal("Level1", loaded);
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void A3_NewGame_sends_Reset_restores_starts_and_stores_a_seed()
        {
            var probe = Scene.Object("Quest").AddComponent<Probe>();
            // These values are non-default so the test can see NewGame put them back to their
            // starting values.
            GameStat.mainQuest[0] = 5; GameStat.PlayerHP = 3; GameStat.LastEnteredDoor = 2; GameStat.ExpToNextLevel = 156;

            GameStat.NewGame();

            Assert.Equal(new[] { "Reset" }, probe.Got);
            Assert.Equal(0, GameStat.mainQuest[0]);
            Assert.Equal(100f, GameStat.PlayerHP);
            Assert.Equal(100, GameStat.ExpToNextLevel);
            Assert.Equal(-1, GameStat.LastEnteredDoor);
            // The seed lies in 0..99 and is also written to prefs.
            Assert.InRange(GameStat.LevelSeed, 0, 99);
            Assert.Equal(GameStat.LevelSeed, PlayerPrefs.GetInt("LevelSeed"));
        }

        [Fact]
        public void A4_Coins_follow_the_save_mode_and_the_balance()
        {
            GameStat.GiveCoin(10, 0);
            // In save mode 0 a coin gift is written to prefs immediately.
            Assert.Equal(10f, PlayerPrefs.GetFloat("CoinsTotal"));
            GameStat.SaveModeS = 1;
            GameStat.GiveCoin(5, 0);
            Assert.Equal(10, GameStat.CoinsTotal[0]);
            // In save mode 1 the gift is held in CoinsToAdd, and the total stays at 10.
            Assert.Equal(5, GameStat.CoinsToAdd[0]);

            // Taking 11 from 10 is refused and the total is unchanged; taking 4 then leaves 6.
            GameStat.TakeCoin(11, 0);
            Assert.Equal(10, GameStat.CoinsTotal[0]);
            GameStat.TakeCoin(4, 0);
            Assert.Equal(6, GameStat.CoinsTotal[0]);

            GameStat.GiveCoinAndSave(3, 5);
            // Currencies other than 0 are saved under a key with the index appended, such as
            // CoinsTotal5.
            Assert.Equal(3f, PlayerPrefs.GetFloat("CoinsTotal5"));
            GameStat.GiveCoinAndSave(2, 1);
            // Currency 1 holds 2, so spending 3 fails and spending 2 succeeds, leaving the
            // AlterCoinsTotal pref at 0.
            Assert.False(GameStat.InflSpend(3));
            Assert.True(GameStat.InflSpend(2));
            Assert.Equal(0f, PlayerPrefs.GetFloat("AlterCoinsTotal"));

            GameStat.SaveModeS = 0;
            // Back in mode 0, the price of 6 uses up the whole balance of 6: the item count goes
            // to 1 and the saved total to 0; a second purchase at 1 then fails.
            GameStat.BuyItem(4, 6, 0, false);
            Assert.Equal(1, GameStat.Item[4]);
            Assert.Equal(0f, PlayerPrefs.GetFloat("CoinsTotal"));
            GameStat.BuyItem(4, 1, 0, false);
            Assert.Equal(1, GameStat.Item[4]);
        }

        [Fact]
        public void A5_Player_stats_damage_heal_experience_and_statistics()
        {
            GameStat.PlayerHP = 30;
            // Damage beyond the remaining HP clamps at 0, and mask 2 is flagged for display.
            GameStat.DamagePlayer(50, 2);
            Assert.Equal(0f, GameStat.PlayerHP);
            Assert.Equal(1, GameStat.ShowingMasks[2]);

            GameStat.Item[1] = 1;
            // Healing uses up one of item 1.
            GameStat.Heal(40, 1);
            Assert.Equal(40f, GameStat.PlayerHP);
            Assert.Equal(0, GameStat.Item[1]);
            GameStat.PlayerMP = 100;
            // With no item 1 left, RestoreMana leaves the count at 0 and does not push it below
            // zero.
            GameStat.RestoreMana(10, 1);
            Assert.Equal(0, GameStat.Item[1]);

            GameStat.GiveXP(120);
            // GiveXP only adds experience and does not level up; NextLevel below raises the
            // threshold from 100 to 125, sets level 2 and refills HP.
            Assert.Equal(120, GameStat.CurrentExp);
            GameStat.ExpToNextLevel = 100;
            GameStat.NextLevel();
            Assert.Equal(125, GameStat.ExpToNextLevel);
            Assert.Equal(2, GameStat.PlayerLevel);
            Assert.Equal(100f, GameStat.PlayerHP);

            GameStat.AddConst(7);
            Assert.Equal(1, PlayerPrefs.GetInt("ConstantAchivments_7"));
            GameStat.ContrlSensetinity = 9;
            // With no saved value, LoadStatisics sets the sensitivity to 2, overwriting the 9.
            GameStat.LoadStatisics();
            Assert.Equal(2f, GameStat.ContrlSensetinity);
        }

        [Fact]
        public void A6_Pause_toggles_time_unless_locked()
        {
            // Each Pause call toggles timeScale between 0 and 1; once TimeStat is 2, it leaves the
            // scale alone.
            GameStat.Pause(); // the game starts running: the first Pause freezes it
            Assert.Equal(0f, Time.timeScale);
            GameStat.Pause();
            Assert.Equal(1f, Time.timeScale);
            GameStat.TimeStat = 2;
            GameStat.Pause();
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void A7_Helpers_broadcast_find_the_player_measure_message_and_load()
        {
            var probe = Scene.Object("Listener").AddComponent<Probe>();
            GameStat.Broadcast("Ping", 3);
            Assert.Equal(new[] { "Ping3" }, probe.Got);

            var player = Scene.Object("Hero", new Vector3(0, 0, 0), "Player");
            Assert.Same(player, GameStat.GetPlayer());
            // The tree at (3, 4, 0) is 5 from the player at the origin.
            Assert.Equal(5f, GameStat.ThisToPlayer(Scene.Object("Tree", new Vector3(3, 4, 0)).transform), 3);

            GameStat.Lang = 1;
            // Language 1 picks the second text, and the message stays up for 10.
            GameStat.ShowMsg("Hello", "Привет");
            Assert.Equal("Привет", GameStat.MessageLineText);
            Assert.Equal(10f, GameStat.MessageTimer);

            GameStat.ConvState = 4;
            // LoadLevel clears ConvState, records the door number and switches scene on the next
            // frame.
            GameStat.LoadLevel("Cave", 2);
            Engine.Frame();
            Assert.Equal(0, GameStat.ConvState);
            Assert.Equal(2, GameStat.LastEnteredDoor);
            Assert.Equal("Cave", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void A8_GearBox_finds_nearest_then_next_and_checks_visibility()
        {
            var me = Scene.Object("Me");
            var far = Scene.Object("Far", new Vector3(0, 0, 9), "Enemy");
            var near = Scene.Object("Near", new Vector3(0, 0, 2), "Enemy");
            Scene.Object("Mid", new Vector3(0, 0, 5), "Enemy");

            // The third argument restricts the search to objects of that name: Nobody matches
            // nothing and returns null, while Far returns the far enemy.
            Assert.Same(near, GearBox.FindClosest(me, "Enemy"));
            Assert.Null(GearBox.FindClosest(me, "Enemy", "Nobody"));
            // Each FindNextClosest call returns the nearest enemy not returned before, so the
            // calls give Near, then Mid, then Far.
            Assert.Same(near, GearBox.FindNextClosest(me, "Enemy")); // a failed find flags nothing
            Assert.Equal("Mid", GearBox.FindNextClosest(me, "Enemy").name);
            Assert.Same(far, GearBox.FindNextClosest(me, "Enemy"));
            Assert.Same(far, GearBox.FindClosest(me, "Enemy", "Far"));
            var other = Scene.Object("Other", new Vector3(0, 0, 6));
            // Seen from Other at z = 6, Mid at z = 5 is closest.
            Assert.Equal("Mid", GearBox.FindClosest(other, "Enemy").name); // measured from its own caller
            near.transform.position = new Vector3(0, 0, 7);
            // Once Near is moved to z = 7, it is 1 from Other, nearer than Far at 3, and it is
            // returned by the next call.
            Assert.Same(near, GearBox.FindNextClosest(other, "Enemy")); // and measured again once moved
            for (int i = 0; i < 101; i++) Scene.Object("Crate", new Vector3(0, 0, 20 + i), "Crate");
            // Even with 101 crates, the search still finds the one at z = 20.
            Assert.Equal(20f, GearBox.FindClosest(me, "Crate").transform.position.z);

            near.AddComponent<BoxCollider>();
            far.AddComponent<BoxCollider>();
            Assert.True(GearBox.CheckVisibility(me, near));
            // Near's collider at z = 7 lies between Me and Far at z = 9, so Far is reported as not
            // visible.
            Assert.False(GearBox.CheckVisibility(me, far));
        }

        [Fact]
        public void A9_GLBox_draws_the_crosshair_and_lines()
        {
            GLBox.Crosshair();
            // The crosshair is 16 vertices: the first is black and the one at index 4 is white.
            Assert.Equal(16, Engine.GLVertices.Count);
            Assert.Equal(Color.black, Engine.GLVertices[0].color);
            Assert.Equal(Color.white, Engine.GLVertices[4].color);

            GLBox.UILine(0.1f, 0.2f, 0.3f, 0.4f);
            // UILine(0.1, 0.2, 0.3, 0.4) places the vertex at index 18 at (0.1 + 0.3, 0.2 + 0.4),
            // with alpha 0.7.
            Assert.Equal(new Vector3(0.4f, 0.6f, 0), Engine.GLVertices[18].vertex);
            Assert.Equal(0.7f, Engine.GLVertices[18].color.a, 3);
        }

        [Fact]
        public void A10_Lang_translates_by_language()
        {
            // Entry 1 is returned in language 0 by default, and in language 1 once Lang is set.
            Assert.Equal("Nothing interesting.", Lang.Translate(1));
            GameStat.Lang = 1;
            Assert.Equal("Ничего интересного.", Lang.Translate(1));
        }

        [Fact]
        public void A11_IAP_helpers_fill_the_builder_and_log_products()
        {
            var catalog = new ProductCatalog();
            var coins = new ProductCatalogItem { id = "coins", type = ProductType.Consumable };
            coins.allStoreIDs.Add(new StoreID("AppleAppStore", "apple.coins"));
            catalog.allValidProducts.Add(coins);
            catalog.allValidProducts.Add(new ProductCatalogItem { id = "noads", type = ProductType.NonConsumable });
            var builder = new ConfigurationBuilder();

            // Each catalog item becomes a builder product; store IDs map each ID to its store
            // names, and an item without any is left with null storeIDs.
            IAPConfigurationHelper.PopulateConfigurationBuilder(ref builder, catalog);

            Assert.Equal(2, builder.products.Count);
            Assert.Equal(new[] { "AppleAppStore" }, builder.products[0].storeIDs["apple.coins"]);
            Assert.Null(builder.products[1].storeIDs);
            Assert.Equal(ProductType.NonConsumable, builder.products[1].type);

            var inventory = Scene.Object("Shop").AddComponent<DemoInventory>();
            // A known product logs its reward, while an unknown one logs its quoted ID.
            inventory.Fulfill("100.gold.coins");
            inventory.Fulfill("sword");
            Assert.Equal(new[] { "You Got Money!", "Unrecognized productId \"sword\"" }, Engine.Logs);
        }
    }
}
