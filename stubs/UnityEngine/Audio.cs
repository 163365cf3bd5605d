// Plain stand-in for the game engine's audio (no sound; a source "plays" for its clip's length of game time).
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

    /// <summary>isPlaying from Play until the clip's length of Time.time has passed (always while looping), or Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        private bool playing;
        private float startTime, oneShotEnd = float.NegativeInfinity;

        private bool ClipRunning => playing && clip != null && (loop || Time.time < startTime + clip.length);

        public bool isPlaying => ClipRunning || Time.time < oneShotEnd;

        /// <summary>Seconds into the playing clip; 0 when nothing plays.</summary>
        public float time
        {
            get
            {
                if (!ClipRunning) return 0f;
                float t = Time.time - startTime;
                return loop && clip.length > 0f ? t % clip.length : t;
            }
            set { startTime = Time.time - value; }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null) return;
            oneShotEnd = Mathf.Max(oneShotEnd, Time.time + clip.length);
        }

        public void Stop() { playing = false; oneShotEnd = float.NegativeInfinity; }
    }
}
