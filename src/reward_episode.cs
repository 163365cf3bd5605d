using System.Collections;
using UnityEngine;

/// <summary>
/// Episode that rewards the player for the won game and finishes when the reward has been shown.
/// </summary>
public class reward_episode : AbstractEpisode
{
    public reward_enum nameOfGameThatWasWon;

    private IEnumerator Start()
    {
        yield return StartCoroutine(Coroutines.Reward(this.nameOfGameThatWasWon));
        this.FinishEpisode();
    }
}
