// Plain stand-in for the game engine's web request: only file:// URLs, read at once.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        private readonly byte[] data;

        public string url { get; }
        /// <summary>Null on success.</summary>
        public string error { get; }
        /// <summary>Texture of the PNG's size; null when the file is missing or no PNG.</summary>
        public Texture2D texture => Texture2D.FromPng(data, Path.GetFileNameWithoutExtension(url));

        public WWW(string url)
        {
            this.url = url;
            if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) { error = "Unsupported URL (no network): " + url; return; }
            string path = Uri.UnescapeDataString(url.Substring("file://".Length));
            if (!File.Exists(path)) { error = "Couldn't open file " + path; return; }
            data = File.ReadAllBytes(path);
        }
    }
}
