/*
 * Replays an animation in a loop: the Animator runs for animationDuration, stays off for
 * waitBetweenDuration, then is enabled again and the object is switched off and on. With
 * considerCameraXMove, each restart shifts the object along x by the camera's movement since the
 * last restart, so it keeps its place on screen.
 */
using UnityEngine;

public class control_animator_wait : MonoBehaviour
{
    [SerializeField]
    private float waitBetweenDuration;

    [SerializeField]
    private float animationDuration = 1.0f;

    private float timer;

    [SerializeField]
    private bool considerCameraXMove = true;

    private float lastCameraX;

    void Start()
    {
        lastCameraX = Camera.main.transform.position.x;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer > animationDuration && GetComponent<Animator>().enabled)
        {
            GetComponent<Animator>().enabled = false;            
        }

        // E.g. with duration 1 and wait 2, the animator is switched off after 1 second and
        // restarted after 3, when the timer returns to zero.
        if (timer > animationDuration + waitBetweenDuration)
        {
            timer = 0;
            GetComponent<Animator>().enabled = true;
            this.gameObject.SetActive(false);
            this.gameObject.SetActive(true);
            if (considerCameraXMove)
            {
                Vector3 newPosition = transform.position;
                // Adds how far the camera moved along x since the last cycle.
                newPosition.x += Camera.main.transform.position.x - lastCameraX;
                lastCameraX = Camera.main.transform.position.x;
                transform.position = newPosition;
            }
            
        }
        
    }
}
