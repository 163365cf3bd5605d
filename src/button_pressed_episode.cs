using System.Collections;
using UnityEngine;

/// <summary>
/// Episode that finishes when its target button is pressed.
/// </summary>
public class button_pressed_episode : AbstractEpisode
{
    public button targetButtonScript;

    private IEnumerator Start()
    {
        yield return StartCoroutine(Coroutines.WaitButtonPressed(this.targetButtonScript));
        this.FinishEpisode();
    }
}
