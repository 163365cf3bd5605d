/*
 * Each frame moves the main camera vertically so that its top edge sits half the adjuster's
 * renderer height above the adjuster's position.
 */
using UnityEngine;

public class mainmenu_adjust_camera : MonoBehaviour {

    [SerializeField]
    private GameObject adjusterObject;

	// Update is called once per frame
	void Update () {
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, adjusterObject.transform.position.y + adjusterObject.renderer.bounds.size.y * 0.5f - Camera.main.orthographicSize, Camera.main.transform.position.z);
	}
}
