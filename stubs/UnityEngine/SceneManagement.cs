// Stand-in for the Unity engine (not the engine): scene manager over the same level loading as Application.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName }; }
    }
}
