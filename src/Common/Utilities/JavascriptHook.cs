/*
 * Receives a game choice as an integer, flashes a confirmation popup with DOTween and loads the
 * matching minigame scene. Awake fades the image out instantly and hides it. OnGameSelected shows
 * the image, fades it in, schedules HidePopup after three seconds and maps index 1 to MEMORY_BOX
 * and every other value to CUSTOM_BINGO. It then calls SceneLoadManager.LoadSceneAsync.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hopscotch.Common.Utilities
{
    internal class JavascriptHook : MonoBehaviour
    {
        #region Private Data
         [SerializeField] private Image _image;
         [SerializeField] private TextMeshProUGUI _text;
        #endregion

        #region Monobehaviour Methods
        private void Awake()
        {
            Init();
        }
        #endregion

        #region Init

        private void Init()
        {
            // Stops any tween already running on the image so it cannot override the instant fade
            // or its hide callback.
            _image.DOKill();
            _image.DOFade(0, 0).OnComplete(()=> _image.gameObject.SetActive(false));
        }
        #endregion
        
        #region Internal Methods
        internal void OnGameSelected(int levelIndex)
        {
            _text.text = "Yes, working";
            
            _image.gameObject.SetActive(true);
            
            // Killing first cancels a fade-out still running from an earlier HidePopup.
            _image.DOKill();
            _image.DOFade(1, 1f);

            Invoke(nameof(HidePopup), 3f);
            
            string sceneName;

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

            if (sceneLoadManager != null)
            {
                sceneLoadManager.LoadSceneAsync(sceneName);
            }
        }
        #endregion

        private void HidePopup()
        {
            _image.DOKill();
            // Fades to zero alpha but leaves the GameObject active, unlike Init.
            _image.DOFade(0, 1f);
        }
    }
}
