/*
 * Reports a double click when two mouse-ups on this collider come less than 0.3 s apart, then
 * resets so the next release starts a new pair.
 */
using UnityEngine;

public class double_click_via_time_and_onMouseUp_by_duck : MonoBehaviour
{
	private float doubleClickStart = 0;
	
	void OnMouseUp()
	{
		print ("time from start: " + Time.time);	
			
		if (Time.time - doubleClickStart < 0.3f)
		{
			OnDoubleClick();
			doubleClickStart = -1;
		}
		else
		{
			doubleClickStart = Time.time;
		}		
	}
	
	private void OnDoubleClick()
	{
		Debug.Log ("Double Clicked!");
	}
}
