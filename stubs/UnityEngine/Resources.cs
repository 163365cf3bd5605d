// Plain stand-in for the game engine's asset loading: files under Application.dataPath + "/Resources".
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] data;

        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }

        public string text
        {
            get { using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return reader.ReadToEnd(); }
        }
        public override string ToString() => text;
    }

    /// <summary>Load(path) finds path + extension under Resources: text files as TextAsset, .wav as AudioClip, .png as Texture2D or Sprite.</summary>
    public static class Resources
    {
        /// <summary>
        /// Only files with these five extensions are found, tried in this order. Unity's
        /// Resources.Load finds any imported asset at the path, whatever its file type.
        /// </summary>
        private static readonly string[] extensions = { ".txt", ".xml", ".json", ".wav", ".png" };

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            foreach (string extension in extensions)
            {
                string file = basePath + extension;
                if (!File.Exists(file)) continue;
                Type assetType = extension == ".wav" ? typeof(AudioClip)
                    : extension == ".png" ? (systemTypeInstance == typeof(Sprite) ? typeof(Sprite) : typeof(Texture2D))
                    : typeof(TextAsset);
                if (!systemTypeInstance.IsAssignableFrom(assetType)) continue;
                Object asset = Read(file, assetType, Path.GetFileName(path));
                if (asset != null) return asset;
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
