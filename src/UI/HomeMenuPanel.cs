/*
 * Main menu panel that adds itself to the panel manager each time the MainMenu scene finishes
 * loading, fades its logo in on every opening, and opens the game picker, settings or dashboard
 * panel on request. Back, from the button or the Android key, asks for confirmation through the
 * shared popup before quitting.
 */
using DG.Tweening;
using Hopscotch.Common;
using Hopscotch.Common.UI;
using Hopscotch.Common.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Hopscotch.UI
{
    internal class HomeMenuPanel : Panel
    {
        [SerializeField]
        private Image _mainLogo;

        private void OnEnable()
        {
            // Subscribed while the object is enabled, so the menu is added again whenever the
            // MainMenu scene loads.
            SceneLoadManager.onSceneLoadedEvent += OnSceneLoaded;
        }

        private void OnDisable()
        {
            SceneLoadManager.onSceneLoadedEvent -= OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name.Equals(GlobalConstants.MAIN_MENU))
            {
                PanelManager.AddPanel(this);
            }
        }

        public override void OnPanelOpened()
        {
            Reset();
            base.OnPanelOpened();
            Init();
            GameManager.onAndroidBackClickedEvent += OnAndroidBack;
        }

        public override void OnAndroidBack()
        {
            if (!IsEqual(PanelManager.currentPanel) ||
                !AllowBackButton())
                return;

            OnBackClicked();
        }

        public override void OnPanelClosed()
        {
            base.OnPanelClosed();
            Reset();
            GameManager.onAndroidBackClickedEvent -= OnAndroidBack;
        }

        private void Init()
        {
            _mainLogo?.DOFade(1f, 1f);
        }

        public void OnPlayClicked()
        {
            PlayMenuNavigationSound();
            PanelManager.AddPanel(ManagerFactory.Get<GameSelectionPanel>());
        }

        public void OnSettingsClicked()
        {
            PlayMenuNavigationSound();
            PanelManager.AddPanel(ManagerFactory.Get<SettingsPanel>());
        }

        public void OnDashboardClicked()
        {
            PlayMenuNavigationSound();
            PanelManager.AddPanel(ManagerFactory.Get<DashboardPanel>());
        }

        public override void OnBackClicked()
        {
            PlayMenuNavigationSound();
            GenericPopupPanel genericPopupPanel = ManagerFactory.Get<GenericPopupPanel>();
            // The popup is configured before it is added, so its text and actions are in place
            // when it opens; YES quits the application, and NO runs an empty action, after which
            // the popup's own listener removes it.
            genericPopupPanel?.SetUITwoButtonPopup(Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.WARNING),
                Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.ARE_YOU_SURE_YOU_WANT_TO_EXIT_THE_GAME),
                    () =>
                    {
                        Application.Quit();
                    },
                    () => { return; },
                    Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.YES),
                    Localizer.GetInstance().GetLocalizedValue(LocaliserKeyConstants.NO));
            PanelManager.AddPanel(genericPopupPanel);
        }

        private void Reset()
        {
            _mainLogo?.DOKill();
            // Sets the logo alpha to zero at once, so Init's one-second fade always starts from
            // fully transparent.
            _mainLogo.DOFade(0f, 0f);
        }
    }
}
