/*
 * Sets app-wide runtime settings on wake, turns the Escape key into a static back event, and
 * drives the boot sequence. It subscribes to SceneLoadManager.onSceneLoadedEvent in OnEnable. When
 * the Init scene loads, it requests the common audio group, keeps its GameObject across scenes and
 * asks SceneLoadManager to load the main menu asynchronously. LoadScene lets outside callers start
 * the two minigame scenes by name. Managers come from ManagerFactory and are skipped when not
 * found.
 */
using Hopscotch.Common.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hopscotch.Common
{
   internal class GameManager : MonoBehaviour
    {
        #region Public Members
        #region Delegates
        public delegate void OnAndroidBackClicked();
        public delegate void OnDeveloperMode();
        #endregion

        #region Events
        public static event OnAndroidBackClicked onAndroidBackClickedEvent;
        public static event OnDeveloperMode      onDeveloperModeEvent;
        #endregion
        #endregion

        #region Monobehaviour Methods
        private void OnEnable()
        {
            SceneLoadManager.onSceneLoadedEvent += OnSceneLoad;
        }

        private void OnDisable()
        {
            SceneLoadManager.onSceneLoadedEvent -= OnSceneLoad;
        }

        private void Awake()
        {
            Application.targetFrameRate = 60;
            Application.runInBackground = true;
            // Stops the screen from dimming or locking while the game runs.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            gameObject.AddComponent<UnityMessageManager>(); //Kept it for focus event change
        }

        private void Start()
        {
            LoadData();
        }

        private void LoadData()
        {

        }
        #endregion

        #region Internal Methods
        internal static void InvokeDeveloperMode()
        {
            onDeveloperModeEvent?.Invoke();
        }
        #endregion
        
        private void Update()
        {
            // On Android the back button arrives as KeyCode.Escape, so this one check covers both
            // the back button and a desktop Escape key.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                onAndroidBackClickedEvent?.Invoke();
            }
        }

        #region Callbacks

        private void OnSceneLoad(Scene scene, LoadSceneMode mode)
        {
            if (scene.name.Equals(GlobalConstants.INIT))
            {
                //Init
                var audioManager = ManagerFactory.Get<AudioManager>();

                audioManager?.LoadAudioGroup(AudioConstants.COMMON_GROUP);
                
                // Passed the component, but Unity applies this to the whole root GameObject, so it
                // survives later scene loads.
                DontDestroyOnLoad(this);
                
                //Load Next Scene
                var sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();

                if (sceneLoadManager != null)
                {
                    sceneLoadManager.LoadSceneAsync(GlobalConstants.MAIN_MENU);
                }
            }
            
            // Runs whatever scene just loaded, so only the first load after OnEnable is handled.
            // If that first scene is not Init, the main menu is never loaded from here.
            SceneLoadManager.onSceneLoadedEvent -= OnSceneLoad;
        }
        #endregion
        #region External Methods

        public void LoadScene(string sceneName)
        {
            var audioManager = ManagerFactory.Get<AudioManager>();
            
            audioManager?.LoadAudioGroup(AudioConstants.COMMON_GROUP);
            
            var sceneLoadManager = ManagerFactory.Get<SceneLoadManager>();

            // Names other than CUSTOM_BINGO and MEMORY_BOX load nothing, although the common audio
            // group has already been requested above. A null sceneName throws here.
            if (sceneName.Equals(GlobalConstants.CUSTOM_BINGO))
            {
                if (sceneLoadManager != null)
                {
                    sceneLoadManager.LoadSceneAsync(GlobalConstants.CUSTOM_BINGO);
                }
            }else if (sceneName.Equals(GlobalConstants.MEMORY_BOX))
            {
                sceneLoadManager?.LoadSceneAsync(GlobalConstants.MEMORY_BOX);
            }
        }

        #endregion
    }
}
