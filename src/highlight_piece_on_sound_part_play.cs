/*
 * While the sound `soundId` plays, recolours the listed sprites to the highlight colour inside a
 * time window. The window runs from `startTime` to `startTime + duration`, counted from when the
 * sound was first seen playing. The original colours are restored when the window ends or the
 * sound stops. The originals are captured once in Start and restored by index, so the list must
 * not change afterwards. With `workOnce`, the component disables itself after its first restore.
 */
using System.Collections.Generic;
using UnityEngine;

public class highlight_piece_on_sound_part_play : MonoBehaviour
{
    [SerializeField] private List<GameObject> theGameObjects;
    [SerializeField] private visual_manager visualManager;
    [SerializeField] private string soundId;
    [SerializeField] private float startTime;
    [SerializeField] private float duration;
    [SerializeField] private Color spriteHighlightColor = Color.white;
    [SerializeField] private bool workOnce = true;

    // ---

    private float timer = 0.0f;
    private bool alreadyHigh = false;
    private bool started = false;
    /// <summary>
    /// Holds one entry per object, in the order of `theGameObjects`. Each object needs a
    /// SpriteRenderer, or Start fails.
    /// </summary>
    private List<Color> prevColors = new List<Color>();

    // ---

    private void Start()
    {
        foreach (GameObject obj in this.theGameObjects)
        {
            prevColors.Add(obj.GetComponent<SpriteRenderer>().color);
        }
    }

    // ---

    private void Update()
    {
        if (this.visualManager.isPlaying(this.soundId))
        {
            this.started = true;

            // The window's end is checked before its start. For example, with `startTime` 1 and
            // `duration` 2, colours change on the first frame where the timer is past 1 and are
            // restored once it is past 3.
            if (this.timer > this.startTime + this.duration)
            {
                int k = 0;
                foreach (GameObject obj in this.theGameObjects)
                {
                    obj.GetComponent<SpriteRenderer>().color = this.prevColors[k++];
                }

                this.alreadyHigh = false;
                // The timer is not reset in this branch. If the component stays enabled while the
                // sound keeps playing, this restore therefore runs again every frame.
                this.enabled = !this.workOnce;
                return;
            }

            if (this.timer > this.startTime && !this.alreadyHigh)
            {
                foreach (GameObject obj in this.theGameObjects)
                {
                    obj.GetComponent<SpriteRenderer>().color = this.spriteHighlightColor;
                }

                this.alreadyHigh = true;
            }

            // The timer advances only after the checks, so the first playing frame compares
            // against 0.
            this.timer += Time.deltaTime;
        }
        else
        {
            // The sound has stopped after playing: the colours are restored even if the window
            // never ended.
            if (this.started)
            {
                this.started = false;
                this.timer = 0;

                int j = 0;
                foreach (GameObject obj in this.theGameObjects)
                {
                    obj.GetComponent<SpriteRenderer>().color = this.prevColors[j++];
                }

                this.alreadyHigh = false;
                this.enabled = !this.workOnce;
                return;
            }

            // While nothing has started, the timer stays at zero, so the window is always measured
            // from the start of playback.
            this.timer = 0.0f;
        }
    }
}
