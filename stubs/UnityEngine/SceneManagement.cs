// Stand-in for UnityEngine.SceneManagement: one current scene by name. A load destroys every
// object that DontDestroyOnLoad does not keep, then raises sceneLoaded, where the host builds the
// scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string current = "";
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = current };

        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName };
            Host.loading.Add(operation);
            return operation;
        }

        internal static void Loaded(string scene) { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }

        internal static void Reset()
        {
            current = "";
            sceneLoaded = null;
        }
    }
}
