// Stand-in for the game engine's scene management (UnityEngine.SceneManagement): scenes are made by
// builders that the host registers with Engine.RegisterScene.
namespace UnityEngine
{
    public class AsyncOperation
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        public string name { get; }

        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.pendingLoad = (sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { sceneName = sceneName, mode = mode };
            Engine.asyncLoads.Add(op);
            return op;
        }

        /// <summary>
        /// Carries only the name; Unity's Scene also gives buildIndex, path and isLoaded.
        /// </summary>
        public static Scene GetActiveScene() => new Scene(Engine.ActiveSceneName);
    }
}
