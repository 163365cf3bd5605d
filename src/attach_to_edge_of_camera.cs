/*
 * Each frame pins this object to the bottom-left or bottom-right of the main camera's view, moved
 * inward by the width of an optional skip object.
 */
using UnityEngine;

public class attach_to_edge_of_camera : MonoBehaviour {

    [SerializeField]
    private bool fromLeft;

    [SerializeField]
    private GameObject skipObject;

	// Update is called once per frame
	void Update () {

        float skip = 0.0f;
        if (skipObject) {
            skip = skipObject.renderer.bounds.size.x;
        }

        if (fromLeft) {
            transform.position = new Vector3(Camera.main.transform.position.x - camera_utils.getCameraWidth() * 0.5f + skip, Camera.main.transform.position.y - Camera.main.orthographicSize + renderer.bounds.size.y, transform.position.z);
        } else {
            // On the right side this renderer's own width is also subtracted, which the left side
            // does not do.
            transform.position = new Vector3(Camera.main.transform.position.x + camera_utils.getCameraWidth() * 0.5f - renderer.bounds.size.x - skip, Camera.main.transform.position.y - Camera.main.orthographicSize + renderer.bounds.size.y, transform.position.z);
        }
	}
}
