/*
 * A component whose Update method does nothing.
 */
using UnityEngine;

public class double_click_receiver : MonoBehaviour {	
	void Update () 
	{		
	}
}
