using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scene's episodes one after another, each until it finishes.
/// </summary>
public class episodes_manager : MonoBehaviour
{
    [SerializeField] private List<AbstractEpisode> episodes;

    private IEnumerator Start()
    {
        foreach (AbstractEpisode episode in this.episodes)
        {
            // An episode finished ahead of its turn (skipped) is not started.
            if (!episode.IsEpisodeFinished())
            {
                yield return StartCoroutine(Coroutines.ProcessEpisode(episode));
            }
        }
    }

    /// <summary>
    /// Finishes every episode, the running one and those not yet started.
    /// </summary>
    public void ForceToFinishAllEpisodes()
    {
        foreach (AbstractEpisode episode in this.episodes)
        {
            episode.FinishEpisode();
        }
    }
}
