/*
 * Drives the main menu's panels and checks what is shown, what plays and what is stored. Each home
 * button plays MenuNavigation, opens its panel over a hidden home panel, and is undone by the
 * panel's own back button or by device back. Back on home asks before quitting, and Settings
 * switches and remembers sound, music and notifications. The remaining tests cover the dashboard
 * slide, the generic popup's three forms, and PanelManager closing everything above a panel that
 * is added again.
 */
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using Hopscotch.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests : PlayerTest
    {
        [Theory]
        [InlineData("PlayButton", "GameSelectionRoot", "SelectionBackButton")]
        [InlineData("SettingsButton", "SettingsRoot", "SettingsCloseButton")]
        [InlineData("DashboardButton", "DashboardRoot", "DashboardBackButton")]
        public void HomeButtonsOpenTheirPanelOverAHiddenHomeAndBackReturnsHome(string button, string root, string backButton)
        {
            // The tap must print the Common source playing MenuNavigation.
            Assert.Contains("Common plays MenuNavigation", Run($"tap {button}"));
            Assert.True(Shown(root));
            Assert.False(Shown("HomeMenuRoot"));

            Run($"tap {backButton}");
            Assert.False(Shown(root));
            Assert.True(Shown("HomeMenuRoot"));
            Assert.IsType<HomeMenuPanel>(PanelManager.currentPanel);

            // "back" is the device back command, which must close the panel just as its back
            // button does.
            Run($"tap {button}", "back");
            Assert.False(Shown(root));
            Assert.True(Shown("HomeMenuRoot"));
        }

        [Fact]
        public void BackOnHomeAsksBeforeQuittingNoClosesTheQuestionAndYesQuits()
        {
            Run("back");
            // The question opens over home, which stays shown under it.
            Assert.True(Shown("PopupRoot"));
            Assert.True(Shown("HomeMenuRoot"));
            Assert.Equal("WARNING", Get<TextMeshProUGUI>("PopupTitle").text);
            Assert.Equal("Are you sure you want to exit the game?", Get<TextMeshProUGUI>("PopupMessage").text);
            Assert.Equal("YES", Get<TextMeshProUGUI>("OkayText").text);
            Assert.Equal("NO", Get<TextMeshProUGUI>("CancelText").text);

            // Back acts only on the top panel: the popup has no back, and home isn't on top.
            Run("back");
            Assert.True(Shown("PopupRoot"));

            Run("tap CancelButton");
            Assert.False(Shown("PopupRoot"));
            Assert.True(Shown("HomeMenuRoot"));
            // Cancel must close the question without asking the engine to quit.
            Assert.False(Engine.QuitRequested);

            // The home back button reopens the question, and YES ends with a quit request.
            Run("tap HomeBackButton", "tap OkayButton");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void SettingsSwitchSoundMusicAndNotificationsAndShowTheirState()
        {
            Run("tap SettingsButton");
            // The labels run sound, music, notifications: the first two are on and notifications
            // off.
            Assert.Equal(new[] { "ON", "ON", "OFF" }, Labels());

            Run("slide SoundSlider 0");
            Assert.Equal("OFF", Get<TextMeshProUGUI>("SoundText").text);
            // With the sound slider at 0, closing and reopening settings prints no playing at all.
            Assert.DoesNotContain("plays", Run("tap SettingsCloseButton", "tap SettingsButton"));
            Run("slide SoundSlider 1");
            // With the slider back at 1, closing plays MenuNavigation again.
            Assert.Contains("Common plays MenuNavigation", Run("tap SettingsCloseButton"));

            Run("tap SettingsButton", "slide MusicSlider 0", "slide NotificationSlider 1");
            Assert.False(ManagerFactory.Get<AudioManager>().GetMusic);
            Assert.True(Get<AudioSource>("Music").mute);
            // The notification switch is stored as the int 1 under its key.
            Assert.Equal(1, PlayerPrefs.GetInt(GlobalConstants.NOTIFICATION_KEY));

            Run("tap SettingsBackButton", "tap SettingsButton");
            // Reopening shows music OFF and notifications ON, so the labels follow the changed
            // state.
            Assert.Equal(new[] { "ON", "OFF", "ON" }, Labels());
        }

        private static string[] Labels()
        {
            return new[] { Get<TextMeshProUGUI>("SoundText").text, Get<TextMeshProUGUI>("MusicText").text, Get<TextMeshProUGUI>("NotificationText").text };
        }

        [Fact]
        public void DashboardSlidesItsContainerInAndSnapsItBackOnClose()
        {
            Run("tap DashboardButton", "wait 0.1");
            var container = GameObject.Find("LayoutContainer").transform;
            // Strictly between −1080 and 0 after 0.1 s: the container is in the middle of its
            // slide.
            Assert.InRange(container.position.x, -1079f, -1f);

            Run("wait 0.4");
            // 0.5 s in, it has arrived exactly at DashboardTo's position.
            Assert.Equal(GameObject.Find("DashboardTo").transform.position, container.position);

            Run("tap DashboardBackButton");
            // Closing snaps straight back to −1080, with no wait.
            Assert.Equal(-1080f, container.position.x);
        }

        [Fact]
        public void PopupFormsRunTheirButtonActionAndClose()
        {
            var popup = ManagerFactory.Get<GenericPopupPanel>();
            var clicks = 0;

            // The action counts its runs in clicks, so each press can be checked.
            popup.SetUIOneButtonPopup("info", "saved", () => clicks++);
            PanelManager.AddPanel(popup);
            Run("wait 0.5");
            // The title "info" is shown upper-cased, and the button reads OKAY.
            Assert.Equal("INFO", Get<TextMeshProUGUI>("PopupTitle").text);
            Assert.Equal("OKAY", Get<TextMeshProUGUI>("PopupButtonText").text);
            Assert.False(Shown("PopupLoading"));
            Assert.Equal(Vector3.one, GameObject.Find("PopupLayout").transform.localScale);
            Run("tap PopupBackButton");
            Assert.Equal(1, clicks);
            Assert.False(Shown("PopupRoot"));

            // The server-response form behaves the same: OKAY on the button, and one action run
            // per press.
            popup.SetUIOneBtnPopupServerResponse("server", "done", () => clicks++);
            PanelManager.AddPanel(popup);
            // This is read right after AddPanel, with no wait.
            Assert.Equal("OKAY", Get<TextMeshProUGUI>("PopupButtonText").text);
            Run("tap PopupBackButton");
            Assert.Equal(2, clicks);

            // With a null action and false as the last argument, the popup shows no back button
            // and shows a spinner instead.
            popup.SetUIOneButtonPopup("wait", "loading", null, null, false);
            PanelManager.AddPanel(popup);
            Assert.False(Shown("PopupBackButton"));
            var spinner = GameObject.Find("PopupLoading").transform;
            var angle = spinner.rotation.eulerAngles.z;
            Run("wait 0.5");
            // Over 0.5 s the spinner's z angle drops by 90 degrees, to one decimal place.
            Assert.Equal(angle - 90f, spinner.rotation.eulerAngles.z, 1);
            // The popup's third showing: its close button plays once and hands back to home.
            Assert.Single(Run("tap PopupCloseButton").Split('\n'), line => line.EndsWith("plays MenuNavigation"));
            Assert.Same(ManagerFactory.Get<HomeMenuPanel>(), PanelManager.currentPanel);
            Assert.False(Shown("PopupRoot"));
            // The close button does not run any of the popup's actions, so clicks stays at 2.
            Assert.Equal(2, clicks);
        }

        [Fact]
        public void ReAddingAPanelClosesThePanelsAboveIt()
        {
            var home = ManagerFactory.Get<HomeMenuPanel>();
            Run("tap SettingsButton");
            // Stacks settings on home and a popup on settings before home is added again.
            PanelManager.AddPanel(ManagerFactory.Get<GenericPopupPanel>());

            PanelManager.AddPanel(home);
            Assert.Same(home, PanelManager.currentPanel);
            Assert.True(Shown("HomeMenuRoot"));
            Assert.False(Shown("SettingsRoot"));
            Assert.False(Shown("PopupRoot"));

            // With Settings gone from the stack, removing home leaves no panel under it.
            PanelManager.RemovePanel(home);
            Assert.Null(PanelManager.currentPanel);
        }
    }
}
