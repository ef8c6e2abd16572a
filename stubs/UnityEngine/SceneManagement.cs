// Stand-in for Unity's scene management (UnityEngine.SceneManagement): Host builds the scenes that
// the start registered by name.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>Called after a loaded scene's Awake calls, before its Start calls.</summary>
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };

        /// <summary>The load completes at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }
    }
}
