/*
 * Contract for a list element that reports its index and shows itself as selected or not selected.
 */
using UnityEngine;

public interface IUIElementOfList {	
	int getIndexInList();
	
	void showItemAsSelected();
	
	void showItemAsNotSelected();
}
