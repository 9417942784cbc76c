/*
 * Keeps a single GameStateManager, applies a logging switch and a named quality level from
 * Inspector fields, and shuts behaviours down on quit. Awake either adopts this instance or
 * destroys a duplicate's GameObject, then sets Unity's global logger from isLogEnabled. Start then
 * selects the quality level. GetInstance falls back to a scene search when nothing is cached. The
 * static login event sets isInternetCheckActive once.
 */
using System;
using Hopscotch.Common.Utilities;
using UnityEngine;

namespace Hopscotch.Common
{
    internal class GameStateManager : MonoBehaviour
    {
        #region Private Data

        [SerializeField] private bool isLogEnabled = true;
        [SerializeField] private string QualityLevel = "Good";
        private static GameStateManager _instance;
        bool isInternetCheckActive;
        #endregion
        
        #region Delegates
        internal delegate void OnLogin();
        #endregion

        #region Events
        internal static event OnLogin onLoginEvent;
        #endregion

        #region Internal Members
        internal bool IsLogEnabled => isLogEnabled;
        #endregion

        #region Public Methods
        public static GameStateManager GetInstance()
        {
            if (_instance == null)
            {
                // Searches only when nothing is cached, for example when GetInstance runs before
                // this object's Awake. Returns null if no GameStateManager exists.
                _instance = FindObjectOfType(typeof(GameStateManager)) as GameStateManager;
            }
            return _instance;
        }
        #endregion

        #region Monobehaviour
        private void OnEnable()
        {
            onLoginEvent += OnLoggedIn;
        }

        private void OnDisable()
        {
            onLoginEvent -= OnLoggedIn;      
        }

        private void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(this.gameObject);
            }
            else
            {
                _instance = this;
            }
            // Also runs on a duplicate, because Destroy is deferred to the end of the frame and
            // nothing returns early. The duplicate's own flag then sets the logger.
            Debug.unityLogger.logEnabled = IsLogEnabled;
        }

        private void Start()
        {
            SetQualitySettings();
        }

        /// <summary>
        /// Reads Quality setting from Inspector field and sets Quality Settings
        /// </summary>
        private void SetQualitySettings()
        {
            string[] arrNames = QualitySettings.names;
            
            // Compares case-sensitively against Unity's quality level names, and the current level
            // stays if none match. Passing true also applies expensive changes such as
            // anti-aliasing.
            for (int i = 0; i < arrNames.Length; i++)
            {
                if (QualityLevel.Equals(arrNames[i]))
                {
                    QualitySettings.SetQualityLevel(i, true);
                }
            }
        }  

        private void OnApplicationQuit()
        {
            // Disables every active MonoBehaviour that FindObjectsOfType returns, which also runs
            // their OnDisable and so removes event subscriptions made there.
            var monoScripts = FindObjectsOfType<MonoBehaviour>();

            foreach (var monoScript in monoScripts)
            {
                monoScript.enabled = false;
            }

            // Cleared so that a later GetInstance call searches again instead of returning this
            // object.
            _instance = null;
        }

        private void OnApplicationFocus(bool focusStatus)
        {
        }

        void OnLoggedIn()
        {
            // The flag is never cleared here, so every login event after the first does nothing.
            if (isInternetCheckActive)
            {
                return;
            }
            
            isInternetCheckActive = true;
        }
        #endregion
    }
}
