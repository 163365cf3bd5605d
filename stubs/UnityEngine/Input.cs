// Stand-in for the Unity engine (not the engine): mouse and typed text as the host passes them, one state per frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly Queue<KeyValuePair<Vector3, bool>> mouseQueue = new Queue<KeyValuePair<Vector3, bool>>();
        internal static readonly Queue<string> typedQueue = new Queue<string>();
        private static bool down, wasDown;

        public static Vector3 mousePosition { get; private set; }
        public static string inputString { get; private set; } = "";

        /// <summary>
        /// Only button 0 exists here, so any other button gives false, unlike Unity, which also
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && down; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down && !wasDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !down && wasDown; }

        internal static void NextFrame()
        {
            wasDown = down;
            if (mouseQueue.Count > 0) { var m = mouseQueue.Dequeue(); mousePosition = m.Key; down = m.Value; }
            inputString = typedQueue.Count > 0 ? typedQueue.Dequeue() : "";
        }

        internal static void Reset()
        {
            mouseQueue.Clear(); typedQueue.Clear();
            down = wasDown = false; mousePosition = Vector3.zero; inputString = "";
        }
    }
}
