/*
 * Contract for a list that receives the selected index, returns the selected value and exposes its
 * model.
 */
using UnityEngine;

public interface IUIList {	
	void onItemSelected(int indexOfSelectedItem);
	
	object GetSelectedValue();
	
	IUIListModel getModel();
}
