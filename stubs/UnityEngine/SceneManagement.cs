// Stand-in for the Unity engine (not the engine): the scene management namespace that src imports (nothing in it is called).
namespace UnityEngine.SceneManagement
{
    /// <summary>Empty: src only imports this namespace.</summary>
    public static class SceneManager
    {
    }
}
