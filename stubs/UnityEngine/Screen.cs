// Stand-in for the Unity engine (not the engine): screen size set by the host (default 1024x768).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width, height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size takes effect at once here, while Unity switches the resolution when the
            // current frame ends.
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }

        internal static void Reset() { SetResolution(1024, 768, false); sleepTimeout = SleepTimeout.SystemSetting; }
    }
}
