// Plain stand-in for the game engine's immediate-mode GUI (nothing is drawn; buttons read the host's mouse).
namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        /// <summary>True when the mouse went down this frame inside position (screen pixels, y from the top).</summary>
        public static bool Button(Rect position, string text)
        {
            if (!Input.GetMouseButtonDown(0)) return false;
            Vector3 mouse = Input.mousePosition;
            return position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) { }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }
}
