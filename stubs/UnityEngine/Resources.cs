// Plain stand-in for the game engine's asset loading: files under Application.dataPath + "/Resources".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }

        public byte[] bytes => (byte[])data.Clone();
        public string text
        {
            get { using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return reader.ReadToEnd(); }
        }
        public override string ToString() => text;
    }

    /// <summary>Load(path) finds path + extension under Resources: text files as TextAsset, .wav as AudioClip, .png as Texture2D or Sprite.</summary>
    public static class Resources
    {
        private static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
        private static readonly Dictionary<string, KeyValuePair<DateTime, Object>> loaded = new Dictionary<string, KeyValuePair<DateTime, Object>>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            var candidates = new List<string>(textExtensions) { ".wav", ".png" };
            foreach (string extension in candidates)
            {
                string file = basePath + extension;
                if (!File.Exists(file)) continue;
                Type assetType = extension == ".wav" ? typeof(AudioClip)
                    : extension == ".png" ? (systemTypeInstance == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
                    : typeof(TextAsset);
                if (!systemTypeInstance.IsAssignableFrom(assetType)) continue;
                string key = file + "|" + assetType.Name;
                DateTime stamp = File.GetLastWriteTimeUtc(file);
                if (loaded.TryGetValue(key, out var cached) && cached.Key == stamp && cached.Value != null) return cached.Value;
                Object asset = Read(file, assetType, Path.GetFileName(path));
                if (asset == null) continue;
                loaded[key] = new KeyValuePair<DateTime, Object>(stamp, asset);
                return asset;
            }
            return null;
        }

        private static Object Read(string file, Type assetType, string name)
        {
            byte[] data = File.ReadAllBytes(file);
            if (assetType == typeof(TextAsset)) return new TextAsset(data, name);
            if (assetType == typeof(AudioClip)) return AudioClip.FromWav(data, name);
            Texture2D texture = Texture2D.FromPng(data, name);
            if (texture == null || assetType == typeof(Texture2D)) return texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }
    }
}
