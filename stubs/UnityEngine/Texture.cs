// Plain stand-in for the game engine's textures (pixels kept in memory; nothing is drawn).
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public abstract class Texture : Object
    {
        public abstract int width { get; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
    }

    /// <summary>Pixels row by row from the bottom; new textures are white; stored values are clamped to 0..1.</summary>
    public class Texture2D : Texture
    {
        private Color[] pixels;
        private readonly int w, h;

        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// The mipmap argument is ignored and only one level of pixels is kept. Unity builds a mip
        /// chain when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width; h = height; this.format = format;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }

        public override int width { get { return w; } }
        public int height { get { return h; } }

        /// <summary>
        /// Colours keep full float precision in every format. Unity's formats store 8 or 4 bits a
        /// channel, so Unity gives back rounded values.
        /// </summary>
        private Color Store(Color c)
        {
            c = new Color(Mathf.Clamp01(c.r), Mathf.Clamp01(c.g), Mathf.Clamp01(c.b), Mathf.Clamp01(c.a));
            if (format == TextureFormat.RGB24) c.a = 1f;
            if (format == TextureFormat.Alpha8) c = new Color(1f, 1f, 1f, c.a);
            return c;
        }


        public Color[] GetPixels() => (Color[])pixels.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * w + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors) => SetPixels(0, 0, w, h, colors);
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    pixels[(y + j) * w + x + i] = Store(colors[j * blockWidth + i]);
        }

        /// <summary>Pixels are stored at once; nothing to upload.</summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }

        /// <summary>Copies a screen area; with nothing drawn the screen shows the main camera's background (black without one).</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            Color fill = Camera.main != null ? Camera.main.backgroundColor : Color.black;
            int x0 = Mathf.RoundToInt(source.x), y0 = Mathf.RoundToInt(source.y);
            int x1 = Math.Min(Mathf.RoundToInt(source.xMax), Screen.width), y1 = Math.Min(Mathf.RoundToInt(source.yMax), Screen.height);
            for (int sy = Math.Max(y0, 0); sy < y1; sy++)
                for (int sx = Math.Max(x0, 0); sx < x1; sx++)
                {
                    int dx = destX + sx - x0, dy = destY + sy - y0;
                    if (dx >= 0 && dx < w && dy >= 0 && dy < h) pixels[dy * w + dx] = Store(fill);
                }
        }

        /// <summary>Texture of a PNG's size (read from its IHDR chunk); null when the bytes are no PNG.</summary>
        internal static Texture2D FromPng(byte[] data, string name)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G'
                || data[12] != (byte)'I' || data[13] != (byte)'H' || data[14] != (byte)'D' || data[15] != (byte)'R')
                return null;
            int width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            int height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            // Only the size is read, so the pixels stay white. Unity decodes the image's colours.
            return new Texture2D(width, height) { name = name };
        }
    }
}
