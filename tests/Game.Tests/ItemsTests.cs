extern alias part1;
extern alias part3;
using UnityEngine;
using Xunit;
using TakeItem = part1::TakeItem;

namespace Game.Tests
{
    /// <summary>Jobs F1-F7 and G1-G8: items, economy and the world.</summary>
    public class ItemsTests
    {
        public ItemsTests() => Scene.Fresh();

        [Fact]
        public void F1_TakeItem_collected_by_Click_adds_the_item_and_shows_it()
        {
            var item = Scene.Add<TakeItem>("Key", t =>
            {
                t.ItemName = new[] { "Key", "Ключ" };
                t.ItemsID = new[] { 3, 0 };
                t.ItemsQuantity = new[] { 2, 0 };
                t.ItemID = 7;
            });
            Engine.Frame();

            item.SendMessage("Click");

            Assert.Equal(2, GameStat.Item[3]);
            Assert.Equal("+ 2 Key", GameStat.MessageLineText);
            Assert.Equal(1, GameStat.ItemStat[7]);
            Assert.False(item.gameObject.activeSelf);
        }
    }
}
