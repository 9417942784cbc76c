/*
 * Drives the custom bingo HUD. It turns the HUD on at start and off on any scene load or before
 * leaving, and it routes button clicks to scene changes, developer mode or the manager's drag
 * test. ShowPopup fades a half-transparent panel in with a message and schedules HidePopup three
 * seconds later, which fades the panel out and deactivates it. The Android back event takes the
 * same path as the back button.
 */
using DG.Tweening;
using Hopscotch.Common;
using Hopscotch.Common.Audio;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Gameplay UI Manager
/// This should be the main UI controller
/// </summary>
namespace Hopscotch.Gameplay.CustomBingo
{
    internal class GameplayUIManager : MonoBehaviour
    {
        [Header("Developer Mode")]
        [SerializeField] private Toggle _developerButton;

        [Header("UI Section")]
        [SerializeField] private GameObject _HUD;

        [SerializeField] GameplayManager _gameplayManager;

        [SerializeField] private Image _popupImage;
        [SerializeField] private TextMeshProUGUI _popupText;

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

            // Sets the popup fully transparent and then deactivates it, so the first ShowPopup
            // fades in from alpha 0.
            _popupImage.DOKill();
            _popupImage.DOFade(0f, 0f).OnComplete(() =>
            {
                _popupImage.gameObject.SetActive(false);
            });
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

        internal void ShowPopup(string text)
        {
            _popupText.text = text;
            _popupImage.gameObject.SetActive(true);
            // Killing a running HidePopup fade also drops its OnComplete, so the popup just shown
            // is not deactivated.
            _popupImage.DOKill();
            _popupImage.DOFade(0.5f, 0.5f);
            // Each call schedules its own HidePopup. A second popup within three seconds is faded
            // out by the first call's timer.
            Invoke(nameof(HidePopup), 3f);
        }

        private void HidePopup()
        {
            _popupImage.DOKill();
            _popupImage.DOFade(0f, 0.5f).OnComplete(() =>
            {
                _popupImage.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Logs once every GAME_START_DELAY seconds for as long as the coroutine runs.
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
            PlayGameplayNavigationSound();

            var sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();
            // With no SceneLoadManager registered, nothing loads and the HUD stays hidden.
            if (sceneLoadManager != null)
            {
                sceneLoadManager.LoadSceneAsync(GlobalConstants.MAIN_MENU);
            }
        }

        public void OnDragDropClicked()
        {
            _gameplayManager.TestDrag();
        }

        public void OnChangeSceneClicked()
        {
            _HUD.SetActive(false);
            // Loads the common audio group, not the navigation sound that the back path plays,
            // before the scene request.
            ManagerFactory.Get<AudioManager>()?.LoadAudioGroup(AudioConstants.COMMON_GROUP);

            var sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();
            if (sceneLoadManager != null)
            {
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
