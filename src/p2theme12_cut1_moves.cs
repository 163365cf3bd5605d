/*
 * Moves a character and the main camera right each frame, finishing the episode when the camera's
 * right edge is about to pass the right background's right edge.
 */
using UnityEngine;

public class p2theme12_cut1_moves : AbstractEpisode
{
    [SerializeField]
    private GameObject rightBackground;

    [SerializeField]
    private GameObject chedderToMove;

    [SerializeField]
    private float chedderSpeed;
    
    [SerializeField]
    private float cameraSpeed;

    void Update()
    {
        chedderToMove.transform.position += new Vector3(Time.deltaTime * chedderSpeed, 0);
        Camera.main.transform.position += new Vector3(Time.deltaTime * cameraSpeed, 0);
        // Adding one more frame's step tests the next frame's camera position in advance.
        if(Camera.main.transform.position.x + camera_utils.getCameraWidth() * 0.5f + Time.deltaTime * cameraSpeed > 
            rightBackground.transform.position.x + rightBackground.renderer.bounds.size.x * 0.5f)
        {
            FinishEpisode();
        }
    }
}
