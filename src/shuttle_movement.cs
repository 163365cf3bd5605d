/*
 * Moves the object back and forth along x between two bounds, stepping speed units each frame, so
 * its pace depends on the frame rate.
 */
using UnityEngine;

public class shuttle_movement : MonoBehaviour {	
	
	[SerializeField]
	private float leftBoundOfMovement = 2f;
	
	[SerializeField]
	private float rightBoundOfMovement = 5f;
	
	[SerializeField]
	private float speed = 0.01f;
	
	private bool movingForward = true;	


	void Update () {
		// Reaching a bound only flips the direction, which costs one frame without movement. For
		// example, from x 4.995 at speed 0.01 the next step lands near 5.005, and the frame after
		// that turns the object around.
		if (rightBoundOfMovement > transform.position.x && movingForward)
		{
			transform.position = new Vector2 (transform.position.x + speed, transform.position.y);					
		}
		else if (rightBoundOfMovement <= transform.position.x && movingForward)
		{		
			movingForward = false;
		}
		else if (transform.position.x > leftBoundOfMovement && !movingForward)
		{
			transform.position = new Vector2 (transform.position.x - speed, transform.position.y);
		}
		else if (transform.position.x <= leftBoundOfMovement && !movingForward)
		{		
			movingForward = true;
		}
	}
}
