/*
 * Hooks the subclass's HandleButtonPressed to the required button's ButtonPressed event while
 * enabled, and unhooks it on disable.
 */
using UnityEngine;

[RequireComponent(typeof(button))]
public abstract class AbstractButtonHandler : MonoBehaviour 
{
	protected void OnEnable ()
	{
		GetComponent<button>().ButtonPressed += HandleButtonPressed;
	}
	
	protected abstract void HandleButtonPressed(object sender, System.EventArgs e);

	protected void OnDisable ()
	{
		GetComponent<button>().ButtonPressed -= HandleButtonPressed;
	}
}
