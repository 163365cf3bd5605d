/*
 * Keeps one music AudioSource alive across scene loads and ties its volume to the saved
 * "MusicVolume" preference, which reads as 1 when never saved. GetInstance creates the object on
 * first use, and Awake records it, keeps it across loads and applies the saved volume.
 */
using Assets.scripts_shared;
using UnityEngine;

/// <summary>
/// The background music's AudioSource, kept across scenes, at the music volume saved in the preferences.
/// </summary>
public class BackgroundMusicController : MonoBehaviour
{
    private const string VolumeKey = "MusicVolume";

    private static BackgroundMusicController instance;

    private AudioSource audioSource;

    // ---

    public static BackgroundMusicController GetInstance()
    {
        if (instance == null)
            instance = new GameObject("BackgroundMusicController", typeof(AudioSource)).AddComponent<BackgroundMusicController>();
        return instance;
    }

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        this.audioSource = GetComponent<AudioSource>();
        this.audioSource.volume = this.Volume;
    }

    public float Volume
    {
        get { return PcWinGamePreferences.Instanse.GetFloat(VolumeKey, 1f); }
        set
        {
            PcWinGamePreferences.Instanse.SetFloat(VolumeKey, value);
            // Saves the value and applies it to the source at once.
            this.audioSource.volume = value;
        }
    }
}
