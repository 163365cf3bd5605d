/*
 * Moves the main camera along y once at start, by an offset that changes linearly with the
 * screen's width-to-height ratio.
 */
using UnityEngine;

public class map_two_camera_adjust : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var currentWidth = (float) Screen.width;
		var currentHeight = (float) Screen.height;
		var ratioDiff = (1.7777778f - (currentWidth / currentHeight)) / 0.5277778f;
		var offsetY = -(1.0f - ratioDiff) * 1.32f;
		Camera.main.transform.position += new Vector3(0.0f, offsetY);
	}
}
