/*
 * Each test here starts on a freshly loaded CustomBingo board, opened from the main menu in the
 * constructor, and drives it with taps and drags. The checks cover the 5×5 tile grid and its seven
 * picture items, dropping a picture on a tile, striking a tile by double tap, and the bingo popup.
 * GameplayManager.CanStrikeOff is also called directly, on strike patterns that StrikeOnly sets
 * up. The HUD checks cover the drag demo, the developer toggle, and leaving the game three ways.
 */
using System.Linq;
using Hopscotch.Common;
using Hopscotch.Gameplay.CustomBingo;
using Hopscotch.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CustomBingoTests : PlayerTest
    {
        public CustomBingoTests()
        {
            // xUnit builds a new instance for every test, so this runs after the base
            // constructor's restart, each time, and gives each test its own fresh board.
            Run("tap PlayButton", "tap BingoButton", "wait 3");
        }

        [Fact]
        public void TheBingoButtonLoadsTheBoardAndItsItems()
        {
            Assert.Equal("CustomBingo", SceneManager.GetActiveScene().name);
            var tiles = GameObject.Find("TileContent").transform;
            // Twenty-five children form the 5×5 grid; the first is Tile0,0 and the last Tile4,4.
            Assert.Equal(25, tiles.childCount);
            Assert.Equal("Tile0,0", tiles.GetChild(0).name);
            Assert.Equal("Tile4,4", tiles.GetChild(24).name);
            for (int i = 0; i < 7; i++)
            {
                Assert.Equal($"Picture{i}", Get<Image>($"DraggableItem{i}").sprite.name);
            }
        }

        [Fact]
        public void AnyOtherGameIndexLoadsCustomBingoToo()
        {
            // Returns to the main menu and reopens game selection, so that the selection panel is
            // up before it is called directly.
            Run("tap BackButton", "wait 3", "tap PlayButton");
            // Index 5 goes straight to the panel's handler, with no button involved, and still has
            // to end in CustomBingo.
            ManagerFactory.Get<GameSelectionPanel>().OnGameSelected(5);
            Run("wait 3");
            Assert.Equal("CustomBingo", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void DroppingAnItemPutsItsPictureOnTheTileAndTheItemBack()
        {
            Run("drag DraggableItem3 Tile1,2");
            Assert.Equal("Picture3", Get<Image>("Tile1,2").sprite.name);
            Assert.Equal("ItemContent", GameObject.Find("DraggableItem3").transform.parent.name);

            Run("drag DraggableItem4 ItemContent");
            Assert.Equal("ItemContent", GameObject.Find("DraggableItem4").transform.parent.name);
            // Exactly one tile may hold a sprite: the drop on Tile1,2. The drop onto ItemContent
            // must fill nothing.
            Assert.Single(Object.FindObjectsOfType<Tile>(), t => t.GetComponent<Image>().sprite != null);
        }

        [Fact]
        public void ADoubleTapStrikesAFilledTileOnly()
        {
            // Two taps on an empty tile never strike it.
            Run("tap Tile0,0", "tap Tile0,0");
            Assert.False(Struck(0, 0));

            // Taps 0.6 s apart on a filled tile are too slow to count as a double tap.
            Run("drag DraggableItem0 Tile0,0", "tap Tile0,0", "wait 0.6", "tap Tile0,0");
            Assert.False(Struck(0, 0));

            // A single tap on a filled tile does not strike; the second tap that follows at once
            // does.
            Run("drag DraggableItem1 Tile0,1", "tap Tile0,1");
            Assert.False(Struck(0, 1));
            Run("tap Tile0,1");
            Assert.True(Struck(0, 1));
        }

        [Fact]
        public void AStruckLineShowsBingoForThreeSeconds()
        {
            for (int col = 0; col < 5; col++)
            {
                // Fills and double-taps every cell of row 2, from Tile2,0 to Tile2,4, completing
                // one full row.
                Run($"drag DraggableItem{col} Tile2,{col}", $"tap Tile2,{col}", $"tap Tile2,{col}");
            }
            Run("wait 0.5");
            Assert.Equal("Strike one! BINGO!", Get<TextMeshProUGUI>("BingoText").text);
            // Half a second after the strike, the popup's alpha is 0.5, to two decimal places.
            Assert.Equal(0.5f, Get<Image>("BingoPopup").color.a, 2);

            // 0.5 + 3.1 = 3.6 s have now passed since the strike, which is past the three seconds,
            // so the popup is gone.
            Run("wait 3.1");
            Assert.False(Shown("BingoPopup"));
        }

        [Fact]
        public void ABingoIsAFullRowColumnOrDiagonal()
        {
            var manager = Object.FindObjectOfType<GameplayManager>();
            // Row 3, column 1, the main diagonal (i, i), and the other diagonal (i, 4 − i), which
            // runs (0,4), (1,3), (2,2), (3,1), (4,0).
            var lines = new (int row, int col)[][]
            {
                Enumerable.Range(0, 5).Select(i => (3, i)).ToArray(),
                Enumerable.Range(0, 5).Select(i => (i, 1)).ToArray(),
                Enumerable.Range(0, 5).Select(i => (i, i)).ToArray(),
                Enumerable.Range(0, 5).Select(i => (i, 4 - i)).ToArray(),
            };
            foreach (var line in lines)
            {
                StrikeOnly(line);
                Assert.True(manager.CanStrikeOff());
                // Skip(1) drops the first cell and leaves four of five. For row 3 that is (3,1) to
                // (3,4) without (3,0), which must no longer count.
                StrikeOnly(line.Skip(1).ToArray());
                Assert.False(manager.CanStrikeOff());
            }
        }

        [Fact]
        public void TheHudRunsTheDemoDeveloperModeAndLeavesTheGame()
        {
            var dragImage = GameObject.Find("DragImage").transform;
            // The tap's frame and 59 more make the first second.
            Run("tap DragDropButton", "wait 0.98");
            // Exact Vector3 equality: the image must sit at (540, 1100, 0) after the first second
            // and at (540, 300, 0) one second later.
            Assert.Equal(new Vector3(540f, 1100f, 0f), dragImage.position);
            Run("wait 1");
            Assert.Equal(new Vector3(540f, 300f, 0f), dragImage.position);

            // One tap on the toggle raises exactly one developer-mode event.
            Assert.Equal(1, DeveloperModeEventsRaisedBy("tap DeveloperToggle"));

            Assert.Contains("Common plays GameplayNavigation", Run("tap BackButton", "wait 3"));
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(Shown("HomeMenuRoot"));

            // The device back command, with no HUD button, also leads back to the main menu.
            Run("tap PlayButton", "tap BingoButton", "wait 3", "back", "wait 3");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

            // ChangeSceneButton in CustomBingo switches to MemoryBox.
            Run("tap PlayButton", "tap BingoButton", "wait 3", "tap ChangeSceneButton", "wait 3");
            Assert.Equal("MemoryBox", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// Reads the named tile's Tile.GetActiveState. Like every lookup by name here, it assumes
        /// the tile exists.
        /// </summary>
        private static bool Struck(int row, int col)
        {
            return GameObject.Find($"Tile{row},{col}").GetComponent<Tile>().GetActiveState();
        }

        /// <summary>
        /// Makes each tile's second child active for the listed cells only and inactive everywhere
        /// else, so CanStrikeOff sees exactly that pattern without any taps.
        /// </summary>
        private static void StrikeOnly((int row, int col)[] cells)
        {
            foreach (var tile in Object.FindObjectsOfType<Tile>())
            {
                tile.transform.GetChild(1).gameObject.SetActive(cells.Any(c => tile.name == $"Tile{c.row},{c.col}"));
            }
        }
    }
}
