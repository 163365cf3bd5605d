// Plain stand-in for the game engine's download cache (nothing is cached).
namespace UnityEngine
{
    public static class Caching
    {
        public static bool CleanCache() => true;
    }
}
