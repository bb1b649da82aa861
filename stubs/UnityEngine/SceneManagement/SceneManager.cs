// Stand-in for the Unity engine.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host: the name of the scene that is running.
        public static string ActiveSceneName { get; set; } = "";

        public static Scene GetActiveScene()
        {
            return new Scene(ActiveSceneName);
        }
    }
}
