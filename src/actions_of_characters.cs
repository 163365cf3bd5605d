/*
 * Sets a named trigger on every assigned animator; triggerStop uses this to fire "stop" on all of
 * them.
 */
using UnityEngine;

public class actions_of_characters : MonoBehaviour
{
	[SerializeField]
	private Animator[] animators;
	
    private void triggerAnim(string trigger)
    {
        foreach (var animator in animators)
        {
            animator.SetTrigger(trigger);
        }
    }

    private void triggerStop()
    {
        triggerAnim("stop");
    }
} 
