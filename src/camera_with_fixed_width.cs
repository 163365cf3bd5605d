/*
 * On Awake, sets this camera's orthographic size so that 19.2 world units span the screen width.
 */
using UnityEngine;


public class camera_with_fixed_width : MonoBehaviour {
	
	void Awake() {
        camera.orthographicSize = camera_utils.calculateCameraOrthographicSizeByWidthForFullHD();
	}
	
}
