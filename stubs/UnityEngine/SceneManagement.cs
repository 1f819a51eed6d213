// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are built by the host's registered builders.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Done one frame later: every root object not kept by DontDestroyOnLoad is unloaded and the named scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}
