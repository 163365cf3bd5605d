// Stand-in for the Unity engine (not the engine): paths, level loading, quit and log callbacks.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;

        public static string dataPath { get; set; } = Path.GetFullPath("Assets");
        public static string persistentDataPath { get; set; } =
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unity-standin-" + System.Environment.ProcessId)).FullName;
        public static bool runInBackground { get; set; }
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name) { PlayerLoop.levelToLoad = name; }
        public static void Quit() { Host.QuitRequested = true; }
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
    }
}
