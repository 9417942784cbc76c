/*
 * Checks the state right after start-up. The init scene has loaded, the main menu is active with
 * home on top and no loading screen, the logo is fully opaque, and the Indestructible tag is on
 * GameManager.
 */
using Hopscotch.Common;
using Hopscotch.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StartTests : PlayerTest
    {
        [Fact]
        public void StartShowsTheMainMenuWithHomeOpenAndTheLogoFadedIn()
        {
            Assert.Contains("Init scene has loaded", Output);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.IsType<HomeMenuPanel>(PanelManager.currentPanel);
            Assert.True(Shown("HomeMenuRoot"));
            Assert.False(Shown("LoadingRoot"));
            Assert.Equal(1f, Get<Image>("MainLogo").color.a);
            Assert.Equal("GameManager", GameObject.FindGameObjectWithTag("Indestructible").name);
        }
    }
}
