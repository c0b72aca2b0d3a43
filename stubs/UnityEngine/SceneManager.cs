// Stand-in for the Unity engine (not Unity): scenes are the ones that the host registered with Engine.AddScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeScene;
        internal static string pendingScene;

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        // The scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }
    }
}
