/*
 * Keeps one LevelManager, stores the current level index and a main camera reference, and loads
 * the gameplay audio group. Awake keeps the first instance and destroys later copies' GameObjects.
 * While enabled it listens to SceneLoadManager.onSceneLoadedEvent, and each time the Gameplay
 * scene loads it asks AudioManager for GAMEPLAY_GROUP.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Hopscotch.Common
{
    internal class LevelManager : MonoBehaviour
    {
        #region privateData
        private static LevelManager _instance;
        [SerializeField] private Camera _mainCamera;
        private ushort _currentLevel;
        #endregion
        
        #region Getters
        internal static LevelManager GetInstance()
        {
           // Returns null until some LevelManager's Awake has run, because no scene search is
           // done.
           return _instance; 
        }

        internal Camera GetMainCamera()
        {
            return _mainCamera;
        }
        
        internal ushort GetCurrentLevelIndex()
        {
            return _currentLevel;
        }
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
            if (_instance != null && _instance != this)
            {
               Destroy(this.gameObject);
               // Returning here stops the duplicate from replacing the cached instance.
               return; 
            }
            
            _instance = this;
        }
        #endregion

        #region Internal Methods
        internal void SetLevelData(ushort levelIndex)
        {
            ResetLevelData();

            // After the reset, the stored index is exactly levelIndex; ResetLevelData alone leaves
            // it at 0.
            _currentLevel = levelIndex;

        }

        internal void ResetLevelData()
        {
            _currentLevel = 0;
        }

        internal void StartLevel()
        {

        }
        #region Callbacks
        private void OnSceneLoad(Scene scene, LoadSceneMode mode)

        {
            // Unlike GameManager, this handler stays subscribed, so every load of the Gameplay
            // scene requests the group again.
            if (scene.name.Equals(GlobalConstants.GAME_PLAY))
            {
                //Init
                var audioManager = ManagerFactory.Get<Audio.AudioManager>();
                
                audioManager?.LoadAudioGroup(AudioConstants.GAMEPLAY_GROUP);
            }
        }
        #endregion
        #endregion
    }
}
