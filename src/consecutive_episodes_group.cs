using System.Collections;
using UnityEngine;

/// <summary>
/// Episode that runs its episodes in order and finishes when the last one has finished.
/// </summary>
public class consecutive_episodes_group : AbstractEpisode
{
    public AbstractEpisode[] episodes;

    /// <summary>
    /// Lets a subclass build its episodes before the first one starts.
    /// </summary>
    protected virtual void BeforeStart()
    {
    }

    protected IEnumerator Start()
    {
        this.BeforeStart();
        foreach (AbstractEpisode episode in this.episodes)
        {
            // An episode finished ahead of its turn (skipped) is not started.
            if (!episode.IsEpisodeFinished())
            {
                yield return StartCoroutine(Coroutines.ProcessEpisode(episode));
            }
        }

        this.FinishEpisode();
    }

    /// <summary>
    /// Finishing the group (e.g. by a skip) finishes its episodes too.
    /// </summary>
    public override void FinishEpisode()
    {
        base.FinishEpisode();
        foreach (AbstractEpisode episode in this.episodes)
        {
            if (!episode.IsEpisodeFinished())
            {
                episode.FinishEpisode();
            }
        }
    }
}
