/*
 * Like camera_follower, but the scale follows the ratio of camera width to expectedCameraWidth.
 * For example, a width of 9.6 against 19.2 halves the original scale. It is placed relative to the
 * screen in each LateUpdate.
 */
using UnityEngine;

public class camera_follower_for_fader : MonoBehaviour
{
	[SerializeField]
	private Vector2 positionAtScreen;

	private Vector3 originalScale;
	[SerializeField]
	private float expectedCameraWidth = 19.2f;
	[SerializeField]
	private float offsetZ = 0.5f;

	void Awake()
	{
		originalScale = transform.localScale;
		ModifyScale();
		ModifyPlace();
	}
	
	void LateUpdate()
	{
		ModifyScale();
		ModifyPlace();
	}
	
	private void ModifyScale()
	{
		float cameraWidth = camera_utils.getCameraWidth();
		if (cameraWidth != expectedCameraWidth)
		{
			Vector3 deltaScale = originalScale * (cameraWidth / expectedCameraWidth);
			if (transform.localScale != deltaScale)
				transform.localScale = deltaScale;
		}
		else if (transform.localScale != originalScale)
			transform.localScale = originalScale;
	}

	private void ModifyPlace()
	{
		transform.position = camera_utils.GetCameraPositionWithOffsetZ(offsetZ);
		GameObjectService.placeRelativelyToScreen(gameObject, positionAtScreen);
	}
}
