// Plain stand-in for the game engine's audio (no sound; a clip knows its length).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Clip of a .wav file: length = data bytes / byte rate, from the header.</summary>
        internal static AudioClip FromWav(byte[] data, string name)
        {
            if (data.Length < 12 || System.Text.Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || System.Text.Encoding.ASCII.GetString(data, 8, 4) != "WAVE") return null;
            int byteRate = 0;
            long dataBytes = 0;
            for (int pos = 12; pos + 8 <= data.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(data, pos, 4);
                long size = System.BitConverter.ToUInt32(data, pos + 4);
                if (id == "fmt " && pos + 20 <= data.Length) byteRate = System.BitConverter.ToInt32(data, pos + 16);
                else if (id == "data") { dataBytes = System.Math.Min(size, data.Length - pos - 8); break; }
                pos += 8 + (int)size + (int)(size & 1);
            }
            return new AudioClip { name = name, length = byteRate > 0 ? (float)dataBytes / byteRate : 0f };
        }
    }

    /// <summary>No sound: nothing reads a playing state (callers time the clip's length themselves).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() { }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public void Stop() { }
    }
}
