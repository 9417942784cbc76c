/*
 * Posts messages to named objects and checks which scene each one leaves active. Both GameManager
 * and FlutterIntegration must carry a UnityMessageManager. A LoadScene name that is not a game
 * leaves the main menu as it was, while MemoryBox and CustomBingo become the active scene. The
 * JavascriptHook shows its image and text first and loads MemoryBox a few seconds later.
 */
using Hopscotch.Common;
using Hopscotch.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BridgeTests : PlayerTest
    {
        [Fact]
        public void FlutterMessagesLoadTheNamedGameOnly()
        {
            Assert.NotNull(GameObject.Find("GameManager").GetComponent<UnityMessageManager>());
            Assert.NotNull(GameObject.Find("FlutterIntegration").GetComponent<UnityMessageManager>());

            Run("post GameManager LoadScene Settings", "wait 3");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.IsType<HomeMenuPanel>(PanelManager.currentPanel);
            Assert.True(Shown("HomeMenuRoot"));
            Assert.False(Shown("LoadingRoot"));

            Run("post GameManager LoadScene MemoryBox", "wait 3");
            Assert.Equal("MemoryBox", SceneManager.GetActiveScene().name);

            var output = Run("post GameManager LoadScene CustomBingo", "wait 3");
            Assert.Equal("CustomBingo", SceneManager.GetActiveScene().name);
            // Splitting on the phrase gives two parts only when it was printed exactly once. The
            // next line then requires the async-loading line to be present and to come before it.
            Assert.Equal(2, output.Split("CustomBingo scene has loaded").Length);
            Assert.InRange(output.IndexOf("Async Loading Scene CustomBingo"), 0, output.IndexOf("CustomBingo scene has loaded"));
        }

        [Fact]
        public void TheJavascriptHookShowsItsTextAndLoadsTheGame()
        {
            Run("post JavascriptHook OnGameSelected 1", "wait 0.5");
            Assert.True(Shown("HookImage"));
            Assert.Equal("Yes, working", Get<TextMeshProUGUI>("HookText").text);

            Run("wait 3");
            Assert.Equal("MemoryBox", SceneManager.GetActiveScene().name);
        }
    }
}
