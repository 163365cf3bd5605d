/*
 * Logs Unity's mouse and 2D physics callbacks for this object to the console. The mouse callbacks
 * fire only while the pointer is over a collider on this object.
 */
using UnityEngine;

public class catcher_of_mouse_clicks : MonoBehaviour {

	void OnMouseEnter()
	{
		print("Mouse has entered collider!");
	}

	void OnMouseOver()
	{}

	void OnMouseExit()
	{
		print ("Mouse has exited collider!");
	}

	void OnMouseDown()
	{
		print("Mouse button has been pressed while over collider!");
	}

	void OnMouseUp()
	{
		print ("Mouse button has been released while over collider!");
	}

	void OnMouseUpAsButton()
	{
		print ("Mouse button has been pressed and then released while over collider!");
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		print("Collision occurred!");
	}

	void OnTriggerEnter2D(Collider2D otherCollider)
	{
		print("Trigger has been entered!");
	}

	/// <summary>
	/// This logs once per physics step for as long as another collider stays inside the trigger.
	/// </summary>
	void OnTriggerStay2D(Collider2D otherCollider)
	{
		print("Trigger stays triggered!");
	}

	void OnTriggerExit2D(Collider2D otherCollider)
	{
		print("Trigger has been exited!");
	}
}
