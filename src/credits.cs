/*
 * Applies one force along y on Awake and destroys the object after it has entered the camera view
 * and then left it.
 */
using UnityEngine;

public class credits : MonoBehaviour {

    [SerializeField]
    private float force;

    private bool gameObjectInsideCameraViewport;

    void Awake()
    {
        this.rigidbody2D.AddForce(new Vector2(0, this.force));
    }

    void Update()
    {
		// The flag stops the object from being destroyed before it first becomes visible.
		if (!camera_utils.getCameraBounds().Intersects(this.gameObject.GetRendererBounds())) {
			if(this.gameObjectInsideCameraViewport){
				this.gameObjectInsideCameraViewport = false;
				Destroy(this.gameObject);
			}
		} else {
			this.gameObjectInsideCameraViewport = true;
		}
    }
}
