/*
 * Stand-in for UnityEngine.SceneManagement: scenes are the host's build actions added through
 * Engine.AddScene; a load replaces the active scene (Single mode).
 */
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal readonly string _sceneName;

        internal AsyncOperation(string sceneName)
        {
            _sceneName = sceneName;
        }

        public bool allowSceneActivation { get; set; } = true;
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine._activeScene };
        }

        /// <summary>
        /// Builds the scene at once, where Unity completes a LoadScene call in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        internal static void RaiseLoaded(string sceneName)
        {
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }

        internal static void RaiseUnloaded(string sceneName)
        {
            sceneUnloaded?.Invoke(new Scene { name = sceneName });
        }

        internal static void Clear()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
        }
    }
}
