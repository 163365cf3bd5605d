using UnityEngine;

/// <summary>
/// Base of the scene's episodes: kept disabled until Coroutines.ProcessEpisode enables it, then it
/// finishes itself. Finishing also disables it, so its Update stops.
/// </summary>
public abstract class AbstractEpisode : MonoBehaviour, IEpisode
{
    private bool episodeFinished;

    public virtual void FinishEpisode()
    {
        this.episodeFinished = true;
        this.enabled = false;
    }

    public bool IsEpisodeFinished()
    {
        return this.episodeFinished;
    }
}
