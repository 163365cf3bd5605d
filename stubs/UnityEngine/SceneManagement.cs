// Stand-in for the Unity engine (not the engine): scene manager over the same level loading as Application.
namespace UnityEngine.SceneManagement
{
    /// <summary>Empty: src only imports this namespace.</summary>
    public static class SceneManager
    {
    }
}
