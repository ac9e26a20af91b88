extern alias part1;
extern alias part3;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;
using Purchaser = part3::Purchaser;

namespace Game.Tests
{
    /// <summary>Jobs B1-B14: menus, GUI, settings, sound, ads, site lock and purchases.</summary>
    public class MenuTests
    {
        public MenuTests() => Scene.Fresh("Men");

        [Fact]
        public void B2_AllGUI_new_game_shows_loading_then_the_play_scene_and_continue_after_a_save()
        {
            Scene.Hosted("Men");
            Engine.Frames(2);
            Assert.Equal(new[] { "Quit", "New Game" }, Scene.Drawn());

            Engine.Click("New Game");
            Engine.Frames(2);
            Assert.Contains("Loading...", Scene.Drawn("Label"));
            Engine.Frames(5);
            Assert.Equal(Host.Scenes.PlayScene, SceneManager.GetActiveScene().name);

            GameStat.SaveGame();
            SceneManager.LoadScene("Men");
            Engine.Frames(3);
            Engine.Click("Continue");
            Engine.Frames(8);
            Assert.Equal(Host.Scenes.PlayScene, SceneManager.GetActiveScene().name);
            Assert.True(GameStat.GoingToPlacePlayer);

            Engine.Click("Nothing here");
            Engine.Frame();
            Assert.False(Engine.ClickHit);
        }

        [Fact]
        public void B14_Purchases_fail_unpaid_and_grant_when_the_store_pays()
        {
            var store = Scene.Add<Purchaser>("Store");
            Purchaser.StoreObject.GetComponent<Purchaser>().BuyNonConsumable(0);
            Assert.Equal(0, GameStat.ConstantItems[0]);
            Assert.Contains("Purchaser: purchase failed: PaymentDeclined", Engine.Logs);

            StandardPurchasingModule.Instance().useFakeStoreAlways = true;
            try
            {
                Purchaser.StoreObject.GetComponent<Purchaser>().BuyNonConsumable(0);
                store.SendMessage("BuyConsumable", 0);
            }
            finally { StandardPurchasingModule.Instance().useFakeStoreAlways = false; }
            Assert.Equal(1, GameStat.ConstantItems[0]);
            Assert.Equal(1, GameStat.UsableItems[0]);
            Assert.Equal(1, PlayerPrefs.GetInt("UsableItems0"));
        }
    }
}
