// Stand-in for the Unity engine (not the engine): frame time given by the host's steps.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)timeD; } }
        public static int frameCount { get; internal set; }
    }
}
