using UnityEngine;

/* Sets the trigger for the animator right away on start */
public class chedder_start_trigger : MonoBehaviour 
{
	// enter the trigger name 
	[SerializeField]
	private string trigger;	

	// Use this for initialization
	void Start () {
		Animator animatorComponent = GetComponent<Animator> ();
		// Fires once on Start; the name must match a trigger in the animator controller.
		animatorComponent.SetTrigger (trigger);
	}		
}
