/*
 * Holds back an Animator for startWaitDuration seconds, and can hide the renderer until then. On
 * the first Update past the wait it enables the animator and, if hidden, the renderer, then
 * disables itself, so this happens only once.
 */
using UnityEngine;

public class control_animator_start : MonoBehaviour
{
    [SerializeField]
    private float startWaitDuration;

    [SerializeField]
    private bool disableRenderAtStart;

    private float currentTime;

	void Start () {
        GetComponent<Animator>().enabled = false;
        if (disableRenderAtStart)
        {
            renderer.enabled = false;
        }
	}
	
	void Update () {
        currentTime += Time.deltaTime;
	    if (currentTime > startWaitDuration)
	    {
            GetComponent<Animator>().enabled = true;
            if (disableRenderAtStart)
            {
                renderer.enabled = true;
            }
            this.enabled = false;
	    }
	}
}
