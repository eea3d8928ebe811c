// A stand-in for Unity: loading scenes. The start registers a builder for each scene name with
// Engine.RegisterScene.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        internal string sceneName;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string activeScene;

        public static void LoadScene(string sceneName)
        {
            Engine.Load(sceneName);
        }

        /// <summary>
        /// Loads over a few frames: progress rises to 0.9, then the scene loads and isDone is set.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.loading = new AsyncOperation { sceneName = sceneName };
            return Engine.loading;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }
    }
}
