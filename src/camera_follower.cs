/*
 * Keeps an object at a fixed screen-relative place and size while the main orthographic camera
 * zooms or moves. Awake captures the original scale, then Awake and each LateUpdate rescale the
 * object by the ratio of camera size to expectedCameraSize. They then move the object to the
 * camera position with offsetZ and call placeRelativelyToScreen.
 */
using UnityEngine;

public class camera_follower : MonoBehaviour
{
    [SerializeField]private Vector2 positionAtScreen;
    private Vector3 originalScale;
    [SerializeField]
    private float expectedCameraSize = 7.676626f;
    [SerializeField]
    private float offsetZ = 0.5f;
    private const float OFFSET_Z = 0.5f;

    public Vector2 ScreenPosition
    {
        get { return positionAtScreen; }
        set { positionAtScreen = value; }
    }

    /// <summary>
    /// Unity runs Awake during AddComponent on an active object, so the first placement happens
    /// before positionAtScreen is set. The given position first takes effect in LateUpdate.
    /// </summary>
    public static camera_follower AddToGameObject(GameObject gameObject, Vector2 position)
    {
        camera_follower follower = gameObject.AddComponent<camera_follower>();
        follower.positionAtScreen = position;
        return follower;
    }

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
        float camSize = Camera.main.orthographicSize;
        if (expectedCameraSize != camSize)
        {
            // For example, a camera size of 15.353252 against the expected 7.676626 doubles the
            // original scale.
            Vector3 newScale = originalScale * (camSize / expectedCameraSize);
            if (transform.localScale != newScale)
            {
                transform.localScale = newScale;
            }
        }
        else if (transform.localScale != originalScale)
        {
            transform.localScale = originalScale;
        }
    }

    private void ModifyPlace()
    {
        // The object is first moved to the camera position offset in z, and only then passed to
        // placeRelativelyToScreen.
        transform.position = camera_utils.GetCameraPositionWithOffsetZ(offsetZ);
        GameObjectService.placeRelativelyToScreen(gameObject, positionAtScreen);
    }
}
