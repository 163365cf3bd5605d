using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Assets.scripts_shared;
using UnityEngine;

/// <summary>
/// Plays voice lines by id (XML/visual_descriptions: each description's clip in turn, its text as
/// a subtitle bubble at x, y) and sound effects by id (XML/sound_effects).
/// </summary>
public class visual_manager : MonoBehaviour
{
    private const string VolumeKey = "SoundVolume";

    [SerializeField] private TextFactory textFactory;
    [SerializeField] private BubbleFactory bubbleFactory;

    // ---

    private static Dictionary<string, visual_description_entry> entries;
    private static Dictionary<string, string> soundEffects;

    private AudioSource voiceSource;
    private AudioSource effectSource;
    private string currentId;
    private visual_description_entry currentEntry;
    private int partIndex;
    private float timeLeft;
    private float durationLeft;
    private GameObject subtitle;

    // ---

    public static float GetCurrentVolume()
    {
        return PcWinGamePreferences.Instanse.GetFloat(VolumeKey, 1f);
    }

    public static void SetCurrentVolume(float volume)
    {
        PcWinGamePreferences.Instanse.SetFloat(VolumeKey, volume);
    }

    private void Awake()
    {
        this.voiceSource = gameObject.AddComponent<AudioSource>();
        this.effectSource = gameObject.AddComponent<AudioSource>();
        if (entries == null)
        {
            // XmlSerializer cannot map float? attributes, so x, y and maxWidth come as unknown ones.
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            foreach (string name in new[] { "x", "y", "maxWidth" })
                overrides.Add(typeof(visual_description), name, new XmlAttributes { XmlIgnore = true });
            XmlSerializer serializer = new XmlSerializer(typeof(visual_description_part[]), overrides, null, new XmlRootAttribute("parts"), null);
            serializer.UnknownAttribute += (sender, e) => typeof(visual_description).GetProperty(e.Attr.Name)
                .SetValue(e.ObjectBeingDeserialized, float.Parse(e.Attr.Value, CultureInfo.InvariantCulture));
            var parts = (visual_description_part[])serializer.Deserialize(new StringReader(Resources.Load<TextAsset>("XML/visual_descriptions").text));
            entries = parts.SelectMany(part => part.entries).ToDictionary(entry => entry.id);
            var effects = (entries_of_descriptions_of_sound_effects)new XmlSerializer(typeof(entries_of_descriptions_of_sound_effects))
                .Deserialize(new StringReader(Resources.Load<TextAsset>("XML/sound_effects").text));
            soundEffects = effects.ToDictionary(effect => effect.id, effect => effect.descriptionOfSoundEffect.resource);
        }
    }

    private void Update()
    {
        if (this.currentId != null && (this.timeLeft -= Time.deltaTime) <= 0f)
            this.NextPart();
    }

    // ---

    /// <summary>
    /// Stops the current voice and plays id after delay, for at most maxDuration seconds of sound.
    /// </summary>
    public void play(string id, float delay = 0f, float maxDuration = float.MaxValue)
    {
        this.stop();
        if (!entries.TryGetValue(id, out this.currentEntry))
        {
            Debug.LogWarning("visual_manager: no description for id " + id);
            return;
        }
        this.currentId = id;
        this.partIndex = -1;
        this.timeLeft = delay;
        this.durationLeft = maxDuration;
        if (delay <= 0f)
            this.NextPart();
    }

    public bool isPlaying()
    {
        return this.currentId != null;
    }

    public bool isPlaying(string id)
    {
        return this.currentId != null && this.currentId == id;
    }

    public string currentPlayingId()
    {
        return this.currentId;
    }

    public void stop()
    {
        this.voiceSource.Stop();
        this.RemoveSubtitle();
        this.currentId = null;
        this.currentEntry = null;
    }

    public void playSoundEffect(string id, float volume)
    {
        string resource;
        if (!soundEffects.TryGetValue(id, out resource))
        {
            Debug.LogWarning("visual_manager: no sound effect " + id);
            return;
        }
        this.effectSource.PlayOneShot(Resources.Load<AudioClip>(resource), volume * GetCurrentVolume());
    }

    // ---

    private void NextPart()
    {
        this.RemoveSubtitle();
        if (++this.partIndex >= this.currentEntry.descriptions.Length || this.durationLeft <= 0f)
        {
            this.stop();
            return;
        }
        visual_description description = this.currentEntry.descriptions[this.partIndex];
        this.voiceSource.clip = Resources.Load<AudioClip>(description.resource);
        this.voiceSource.volume = GetCurrentVolume();
        this.voiceSource.Play();
        this.timeLeft = Mathf.Min(this.voiceSource.clip.length, this.durationLeft);
        this.durationLeft -= this.timeLeft;
        if (!string.IsNullOrEmpty(description.text))
        {
            GameObject text = this.textFactory.CreateText(description.text, maxWidth: description.maxWidth ?? 10f);
            this.subtitle = this.bubbleFactory.CreateBubble(new Vector3(description.x ?? 0f, description.y ?? 0f), text, parentTransform: this.transform);
        }
    }

    private void RemoveSubtitle()
    {
        if (this.subtitle != null)
            Destroy(this.subtitle);
        this.subtitle = null;
    }
}
