/*
 * Runs the memory box HUD. It is shown at start and hidden on any scene load and before every
 * scene change, and its buttons trigger developer mode, a return to the main menu or a load of the
 * memory box scene. The Android back event takes the same path as the back button, including its
 * navigation sound.
 */
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Gameplay UI Manager
/// This should be the main UI controller
/// </summary>
namespace Hopscotch.Gameplay.MemoryBox
{
    internal class GameplayUIManager : MonoBehaviour
    {
        [Header("Developer Mode")]
        [SerializeField] private Toggle _developerButton;

        [Header("UI Section")]
        [SerializeField] private GameObject _HUD;

        [SerializeField] GameplayManager _gameplayManager;

        Coroutine _timerCoroutine;

        #region Private Functions

        #region MonoBehavior

        private void OnEnable()
        {
            GameManager.onAndroidBackClickedEvent += OnAndroidBack;
            SceneLoadManager.onSceneLoadedEvent += OnSceneLoaded;
        }

        private void Start()
        {
            _HUD.SetActive(true);
        }

        private void OnDisable()
        {
            GameManager.onAndroidBackClickedEvent -= OnAndroidBack;
            SceneLoadManager.onSceneLoadedEvent -= OnSceneLoaded;
        }

        #endregion

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // There is no scene check, so the HUD is hidden whenever any scene finishes loading.
            _HUD.SetActive(false);
        }

        /// <summary>
        /// Logs once every GAME_START_DELAY seconds without end while it runs.
        /// </summary>
        private IEnumerator StartTimer()
        {
            while (true)
            {
                yield return new WaitForSeconds(GlobalConstants.GAME_START_DELAY);
                Debug.Log("Game Start");

            }
        }

        #endregion

        #region Public Functions

        #region UIFunctions

        public void DeveloperMode()
        {
            GameManager.InvokeDeveloperMode();
        }

        public void OnBackClicked()
        {
            _HUD.SetActive(false);
            // Only the back path plays this sound. The change-scene path loads the common audio
            // group instead.
            PlayGameplayNavigationSound();

            var sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();
            if (sceneLoadManager != null)
            {
                sceneLoadManager.LoadSceneAsync(GlobalConstants.MAIN_MENU);
            }
        }

        public void OnChangeSceneClicked()
        {
            _HUD.SetActive(false);
            ManagerFactory.Get<AudioManager>()?.LoadAudioGroup(AudioConstants.COMMON_GROUP);

            var sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();
            if (sceneLoadManager != null)
            {
                // When this load completes, the memory box GameplayManager's scene-loaded handler
                // starts a new round.
                sceneLoadManager.LoadSceneAsync(GlobalConstants.MEMORY_BOX);
            }
        }

        #endregion

        private void OnAndroidBack()
        {
            OnBackClicked();
        }

        #endregion

        #region Audio Functions
        void PlayGameplayNavigationSound()
        {
            ManagerFactory.Get<AudioManager>()?.Play(AudioConstants.COMMON_SOURCE, AudioConstants.GAMEPLAY_NAVIGATION);
        }
        #endregion
    }
}
