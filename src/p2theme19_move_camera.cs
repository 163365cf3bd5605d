/// <summary>
/// Episode that slides the main camera right at `cameraSpeed` units per second, scaled by frame
/// time, and calls FinishEpisode once the camera's x is greater than `cameraStopX`. The camera
/// moves only in x.
/// </summary>
public class p2theme19_move_camera : AbstractEpisode
{
    [UnityEngine.SerializeField] private float cameraStopX;
    [UnityEngine.SerializeField] private float cameraSpeed;

    // ---

    private void Update()
    {
        if (UnityEngine.Camera.main.transform.position.x > this.cameraStopX)
        {
            this.FinishEpisode();
            return;
        }

        UnityEngine.Camera.main.transform.position += new UnityEngine.Vector3(UnityEngine.Time.deltaTime * this.cameraSpeed, 0.0f);
    }
}
