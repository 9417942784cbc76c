/*
 * Each test opens MemoryBox from the main menu and drags pictures onto MemoryChest, whose child
 * images are the slots read by Slots. A drop fills the next slot with the item's picture at half
 * alpha and sends the item back to ItemContent. After the sixth slot, the count starts again at
 * the first. The HUD reloads the scene with empty slots or leaves for the main menu.
 */
using System.Linq;
using Hopscotch.Common;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MemoryBoxTests : PlayerTest
    {
        public MemoryBoxTests()
        {
            Run("tap PlayButton", "tap MemoryBoxButton", "wait 3");
        }

        [Fact]
        public void TheMemoryBoxButtonLoadsItemsAndEmptySlots()
        {
            Assert.Equal("MemoryBox", SceneManager.GetActiveScene().name);
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal($"Picture{i}", Get<Image>($"DraggableItem{i}").sprite.name);
            }
            var slots = Slots();
            Assert.Equal(6, slots.Length);
            // All six slots start empty: no sprite, and alpha 0.
            Assert.All(slots, slot => Assert.True(slot.sprite == null && slot.color.a == 0f));
        }

        [Fact]
        public void ADropFillsTheNextSlot()
        {
            Run("drag DraggableItem2 MemoryChest", "wait 1");
            var slot = Slots()[0];
            Assert.Equal("Memory0", slot.name);
            Assert.Equal("Picture2", slot.sprite.name);
            // After one second the slot's alpha is 0.5, to two decimals.
            Assert.Equal(0.5f, slot.color.a, 2);
            Assert.Equal("ItemContent", GameObject.Find("DraggableItem2").transform.parent.name);
        }

        [Fact]
        public void AfterTheLastSlotTheCountStartsAgainAtTheFirst()
        {
            // Items 1 to 6 fill slots 0 to 5 in order, one slot per drop.
            for (int i = 1; i <= 6; i++)
            {
                Run($"drag DraggableItem{i} MemoryChest");
            }
            Assert.Equal(new[] { "Picture1", "Picture2", "Picture3", "Picture4", "Picture5", "Picture6" }, Slots().Select(s => s.sprite.name));

            // The seventh drop, item 0, replaces only slot 0: Picture1 becomes Picture0, and slots
            // 1 to 5 are unchanged.
            Run("drag DraggableItem0 MemoryChest");
            Assert.Equal(new[] { "Picture0", "Picture2", "Picture3", "Picture4", "Picture5", "Picture6" }, Slots().Select(s => s.sprite.name));
        }

        [Fact]
        public void TheHudLeavesOrRestartsTheGame()
        {
            Assert.Equal(1, DeveloperModeEventsRaisedBy("tap DeveloperToggle"));

            // Fills a slot, then reloads MemoryBox, which must come back with every slot empty.
            Run("drag DraggableItem0 MemoryChest", "tap ChangeSceneButton", "wait 3");
            Assert.Equal("MemoryBox", SceneManager.GetActiveScene().name);
            Assert.All(Slots(), slot => Assert.Null(slot.sprite));

            Assert.Contains("Common plays GameplayNavigation", Run("tap BackButton", "wait 3"));
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(Shown("HomeMenuRoot"));

            Run("tap PlayButton", "tap MemoryBoxButton", "wait 3", "back", "wait 3");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        private static Image[] Slots()
        {
            var chest = GameObject.Find("MemoryChest").transform;
            // The slots are MemoryChest's children in child order, so index 0 is the first slot to
            // fill.
            return Enumerable.Range(0, chest.childCount).Select(i => chest.GetChild(i).GetComponent<Image>()).ToArray();
        }
    }
}
