/*
 * Slides a pawn container sideways every frame and disables itself once a watched resource has
 * started and then ended.
 */
using UnityEngine;

/* Controller to walk pawns in the background */
public class p2theme11_move_pawns : MonoBehaviour {
	[SerializeField]
	private GameObject pawnsContainer;
	[SerializeField]
	private float pawnsMoveSpeed;
	[SerializeField]
	private visual_manager visualManager;
	[SerializeField]
	private string resourceToStop;
	bool stopResourceStarted = false;

	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{
		pawnsContainer.transform.position += new Vector3(Time.deltaTime * pawnsMoveSpeed, 0);
		// A latch: stopping requires the resource to have been seen playing first, so the pawns
		// don't stop before it starts.
		if(!stopResourceStarted)
			stopResourceStarted = visualManager.isPlaying(resourceToStop);
		if(!visualManager.isPlaying(resourceToStop) && stopResourceStarted)
			enabled = false;
	}

}
