// Plain stand-in for the game engine's text component (nothing is drawn; size from the text's length and lines).
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    /// <summary>Text shown by the object's MeshRenderer.</summary>
    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        /// <summary>Size used when fontSize is 0 (the font's own size).</summary>
        private const int DefaultFontSize = 16;

        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1f;
        public TextAnchor anchor = TextAnchor.UpperLeft;
        public TextAlignment alignment = TextAlignment.Left;
        public Font font;
        public FontStyle fontStyle;
        public bool richText = true;
        public float tabSize = 4f;
        public float lineSpacing = 1f;
        public float offsetZ;

        /// <summary>Each character is half as wide as a line is high: characterSize * fontSize / 100.</summary>
        internal bool LocalBox(out Vector2 min, out Vector2 max)
        {
            min = max = Vector2.zero;
            if (string.IsNullOrEmpty(text)) return false;
            string[] lines = text.Replace("\r", "").Split('\n');
            int longest = 0;
            foreach (string line in lines) if (line.Length > longest) longest = line.Length;
            float lineHeight = characterSize * (fontSize > 0 ? fontSize : DefaultFontSize) / 100f;
            float w = longest * lineHeight * 0.5f, h = lines.Length * lineHeight;
            int column = (int)anchor % 3, row = (int)anchor / 3;
            float left = column == 0 ? 0f : column == 1 ? -w / 2f : -w;
            float top = row == 0 ? 0f : row == 1 ? h / 2f : h;
            min = new Vector2(left, top - h);
            max = new Vector2(left + w, top);
            return true;
        }
    }
}
