/*
 * Links a toggle to fullscreen mode. Checking the toggle sets the mode, and each frame the toggle
 * is matched to Screen.fullScreen and the camera size is recalculated.
 */
using UnityEngine;
using UnityEngine.UI;

public class fullscreen_options : MonoBehaviour {

    [SerializeField]
    private Toggle toggle;

	void Awake() {
    }

	public void Start () {
        toggle.isOn = Screen.fullScreen;
	}

    public void OnCheck(bool value) {
        Screen.fullScreen = value;
        // If the read-back still shows the old mode, SetResolution is called as well: native size
        // for fullscreen, or 1024x768 windowed.
        if (value) {
            if (!Screen.fullScreen) {
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            }
        } else {
            if (Screen.fullScreen) {
                Screen.SetResolution(1024, 768, false);
            }
        }
    }
	
	void Update () {
        Camera.main.orthographicSize = camera_utils.calculateCameraOrthographicSizeByWidthForFullHD();
        if (Screen.fullScreen != toggle.isOn) {
            toggle.isOn = Screen.fullScreen;
        }
    }
}
