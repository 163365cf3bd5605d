/*
 * Exposes a public method that destroys a configured target object.
 */
using UnityEngine;

public class destroy_object : MonoBehaviour 
{
	[SerializeField]
	private GameObject target;

	public void Destroy()
	{
		Destroy (target);
	}
}
