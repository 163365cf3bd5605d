/*
 * Starts the named animator state at its end with speed -1, so the turn plays in reverse.
 */
using UnityEngine;

public class cheddar_turn_backwards : MonoBehaviour {

	[SerializeField]
	private string turnStateName;

	// Use this for initialization
	void Start () {
		Animator animatorComponent = GetComponent<Animator> ();
		animatorComponent.Play (turnStateName, 0, 1);
		animatorComponent.speed = -1;
	}	
}
