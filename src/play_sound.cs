using System.Collections;
using UnityEngine;

/// <summary>
/// Episode step that plays one sound and finishes when it has ended.
/// </summary>
public class play_sound : AbstractEpisode
{
    [SerializeField] private string sound;
    [SerializeField] private visual_manager visualManager;
    [SerializeField] private bool waitForPrevious;

    // ---

    public static play_sound addToGameObject(GameObject gameObject,
                                             string sound,
                                             visual_manager visualManager,
                                             bool waitForPrevious,
                                             bool enabled)
    {
        play_sound episode = gameObject.AddComponent<play_sound>();
        episode.sound = sound;
        episode.visualManager = visualManager;
        episode.waitForPrevious = waitForPrevious;
        episode.enabled = enabled;

        return episode;
    }

    // ---

    private IEnumerator Start()
    {
        // visual_manager.play cuts the voice playing now; with waitForPrevious that one ends first.
        while (this.waitForPrevious && this.visualManager.isPlaying())
        {
            yield return null;
        }

        yield return StartCoroutine(Coroutines.PlaySound(this.sound, this.visualManager));
        this.FinishEpisode();
    }
}
