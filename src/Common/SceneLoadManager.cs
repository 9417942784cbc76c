/*
 * Loads scenes behind a loading panel and relays Unity's scene-loaded and scene-unloaded
 * notifications as its own static events. LoadScene and LoadSceneAsync both clear the panel stack
 * and show the LoadingPanel. The async path waits one second, starts the load with activation held
 * back, fills the slider over about a second of unscaled time, then lets the scene activate.
 * OnSceneLoaded closes the loading panels and clears both PanelManager and ManagerFactory before
 * raising onSceneLoadedEvent, so GameManager and LevelManager look up managers afresh. The last
 * unloaded scene's name is kept for GetPrevScene.
 */
using System.Collections;
using System.Text;
using Hopscotch.Common.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hopscotch.Common
{
    internal class SceneLoadManager : MonoBehaviour
    {
        #region Delegates
        public delegate void OnSceneLoadedDel(Scene scene, LoadSceneMode mode);

        public delegate void OnSceneUnloadedDel(Scene scene);
        #endregion

        #region Events
        public static event OnSceneLoadedDel   onSceneLoadedEvent;
        public static event OnSceneUnloadedDel onSceneUnloadedEvent;
        #endregion

        #region Delegates Parameters

        private string _currentSceneName;

        #endregion

        #region Variables
        /// <summary>
        /// Created once and reused by every async load for the one-second pause.
        /// </summary>
        private WaitForSeconds _waitTime = new WaitForSeconds(1f);
        private StringBuilder  _prevSceneName;
        #endregion

        #region Monobehaviour Methods
        private void OnEnable()
        {
            SceneManager.sceneLoaded     += OnSceneLoaded;
            SceneManager.sceneUnloaded   += OnSceneUnloaded;
        }

        private void OnDisable()
        {
            SceneManager.sceneLoaded     -= OnSceneLoaded;
            SceneManager.sceneUnloaded   -= OnSceneUnloaded;
        }

        #endregion

        #region Internal Methods
        internal string GetCurrentSceneName()
        {
            return _currentSceneName;
        }
        
        internal void LoadScene(string sceneName)
        {
            PanelManager.Refresh();
            
            Debug.LogFormat("<color=green>Loading Scene {0}</color>", sceneName);
            
            // ManagerFactory can return null here, and AddPanel ignores null.
            PanelManager.AddPanel(ManagerFactory.Get<LoadingPanel>());
            // Set before a synchronous load; the async path sets it only when activation is
            // allowed.
            _currentSceneName = sceneName;
            SceneManager.LoadScene(sceneName);
        }

        internal void LoadSceneAsync(string sceneName)
        {
            PanelManager.Refresh();
            
            Debug.LogFormat("<color=green>Async Loading Scene {0}</color>", sceneName);
            PanelManager.AddPanel(ManagerFactory.Get<LoadingPanel>());

            StartCoroutine(AsyncLoadScene(sceneName));
        }
        #endregion

        #region Callbacks

        IEnumerator AsyncLoadScene(string sceneName)
        {
            yield return _waitTime;
            
            var asyncOperation = SceneManager.LoadSceneAsync(sceneName);
            // Holding activation keeps the old scene on screen. Unity stops loading at 0.9
            // progress and isDone stays false until this flag is set to true.
            asyncOperation.allowSceneActivation = false;

            var loadingPanel = ManagerFactory.Get<LoadingPanel>();

            var progress = 0f;

            // progress measures elapsed time, not load progress: it grows by unscaledDeltaTime, so
            // the slider fills in about one second even when Time.timeScale is 0, roughly 60
            // frames at 60 fps. The loop exits once progress reaches 1, without waiting for
            // isDone.
            while (asyncOperation.isDone == false && progress < 1f)
            {
                // Load Progress indicator
                loadingPanel.UpdateSliderValue(progress);
                
                progress += Time.unscaledDeltaTime;
                
                if (progress >= 1f)
                {
                    _currentSceneName = sceneName;
                    // Activation completes on a later frame, and that is what fires OnSceneLoaded.
                    asyncOperation.allowSceneActivation = true;
                }

                yield return null;
            }
        }
        
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Debug.LogFormat("<color=yellow>{0} scene has loaded</color>", scene.name);
            
            var loadingPanel = ManagerFactory.Get<LoadingPanel>();

            if (loadingPanel != null)
            {
                //Update slider value
                loadingPanel.UpdateSliderValue(0);
                
                //Close loadingPanel
                PanelManager.RemovePanel(loadingPanel);
            }

            var commonCanvas = ManagerFactory.Get<LoadingIconPanel>();
            //Close Panel
            PanelManager.RemovePanel(commonCanvas);
            
            // Runs after the two RemovePanel calls and closes any other panel still stacked.
            // ManagerFactory.Refresh follows so that later lookups search the new scene.
            PanelManager.Refresh();
            ManagerFactory.Refresh();
            
            // Raised last, so subscribers see an empty panel stack and a cleared manager cache.
            onSceneLoadedEvent?.Invoke(scene, mode);
        }

        private void OnSceneUnloaded(Scene scene)
        {
            if (_prevSceneName == null)
            {
                // Allocated on the first unload and reused afterwards; Clear followed by Append
                // overwrites the previous name.
                _prevSceneName = new StringBuilder(9);
            }
            _prevSceneName.Clear();
            _prevSceneName.Append(scene.name);
            
            Debug.LogFormat(StringColorExtension.ToYellow("Previous Scene-> {0}"), scene.name);
            onSceneUnloadedEvent?.Invoke(scene);
        }

        //Returns Previous Scene
        internal string GetPrevScene()
        {
            // Null until some scene has been unloaded.
            return _prevSceneName?.ToString();
        }
        #endregion
    }
}
