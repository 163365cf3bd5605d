/*
 * Makes the two horses swap places in an arc. Start saves both positions, sets the peak height and
 * fires their "jump" triggers. Update moves them between `startFlyTime` and `startFlyTime +
 * flyTime`. The episode finishes once the time passes a fixed 2.5 seconds, whatever the flight
 * settings.
 */
using UnityEngine;

public class p2theme1a_horsie_jump : AbstractEpisode
{
    [SerializeField] private GameObject horsieLeft;
    [SerializeField] private GameObject horsieRight;
    [SerializeField] private float flyTime;
    [SerializeField] private float startFlyTime;

    // ---

    private Vector3 leftPos;
    private Vector3 rightPos;
    private Vector3 upward;
    private Bounds horsie;
    float time = 0.0f;

    // ---

    private void Start()
    {
        this.leftPos = this.horsieLeft.transform.position;
        this.rightPos = this.horsieRight.transform.position;

        this.upward.x = 0.0f;
        this.horsie = parallaxer.getObjectBounds(this.horsieLeft, true);
        // The peak is a quarter of the left horse's bounds height; `upward.z` stays 0.
        this.upward.y = this.horsie.size.y * 0.25f;

        this.horsieLeft.GetComponent<Animator>().SetTrigger("jump");
        this.horsieRight.GetComponent<Animator>().SetTrigger("jump");
    }

    // ---

    private void Update()
    {
        time += Time.deltaTime;

        // The frame that passes the end of the flight still runs, with k and t clamped, so the
        // horses land exactly on each other's starting spots.
        if (time > this.startFlyTime && time - Time.deltaTime < this.startFlyTime + this.flyTime)
        {
            // k rises from 0 to 1 in each half of the flight. Example with `flyTime` 1: at 0.25 s
            // into the flight, k is 0.5 and the shift is half way up; at 0.75 s, k is again 0.5,
            // now on the way down from the peak.
            float k = (time - this.startFlyTime < this.flyTime / 2f) ? 2f * (time - this.startFlyTime) / this.flyTime : 2f * (time - this.startFlyTime - this.flyTime / 2.0f) / this.flyTime;
            UnityEngine.Vector3 shift = (time - this.startFlyTime > this.flyTime / 2.0f) ? UnityEngine.Vector3.Lerp(upward, UnityEngine.Vector3.zero, k) : UnityEngine.Vector3.Lerp(UnityEngine.Vector3.zero, this.upward, k);
            float t = (time - this.startFlyTime) / this.flyTime;
            // Both horses take the same vertical shift, so they rise and fall together while
            // crossing.
            this.horsieLeft.transform.position = Vector3.Lerp(this.leftPos, this.rightPos, t) + shift;
            this.horsieRight.transform.position = Vector3.Lerp(this.rightPos, this.leftPos, t) + shift;
        }

        // Time counts from the first Update, so with a start plus flight longer than 2.5 seconds
        // the episode ends mid-jump.
        if (time > 2.5f)
            this.FinishEpisode();
    }
}
