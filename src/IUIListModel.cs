/*
 * Contract for list data read by index, together with its size.
 */
using UnityEngine;

public interface IUIListModel {		
	object getElementAt(int index);
	
	int getSize();
}
