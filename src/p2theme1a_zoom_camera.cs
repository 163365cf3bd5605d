/*
 * Sets the main camera's orthographic size once in Start, either to `size` or, when `flush` is
 * set, to the value camera_utils computes, then finishes immediately.
 */
using UnityEngine;

public class p2theme1a_zoom_camera : AbstractEpisode
{
    [SerializeField] private float size;
    [SerializeField] private bool flush;

    // ---

    private void Start()
    {
        Camera.main.orthographicSize = this.flush ? camera_utils.calculateCameraOrthographicSizeByWidthForFullHD() : this.size;
        this.FinishEpisode();
    }
}
