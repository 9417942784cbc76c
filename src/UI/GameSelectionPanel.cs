/*
 * Lets the player pick a mini-game: the picker passes a number, which is turned into a scene name
 * and handed to the scene loader, while back removes the panel.
 */
using Hopscotch.Common;
using Hopscotch.Common.UI;

namespace Hopscotch.UI
{
    internal class GameSelectionPanel : Panel
    {
        public override void OnPanelOpened()
        {
            base.OnPanelOpened();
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
            GameManager.onAndroidBackClickedEvent -= OnAndroidBack;
        }

        public override void OnBackClicked()
        {
            PlayMenuNavigationSound();
            PanelManager.RemovePanel(this);
        }

        /// <summary>
        /// Index 0 maps to CustomBingo and 1 to MemoryBox; any other value, such as 5 or -1, also
        /// falls back to CustomBingo.
        /// </summary>
        public void OnGameSelected(int levelIndex)
        {
            PlayMenuNavigationSound();
            string sceneName = string.Empty;
            switch (levelIndex)
            {
                case 0:
                    sceneName = GlobalConstants.CUSTOM_BINGO;
                    break;
                case 1:
                    sceneName = GlobalConstants.MEMORY_BOX;
                    break;
                default:
                    sceneName = GlobalConstants.CUSTOM_BINGO;
                    break;
            }

            SceneLoadManager sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();
            // If no scene loader is registered, nothing loads, though the navigation sound has
            // already played.
            if (sceneLoadManager != null)
                sceneLoadManager.LoadSceneAsync(sceneName);
        }
    }
}
