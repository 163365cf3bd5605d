/*
 * Exposes an object array, replaced wholesale by setData, as a list model.
 */
using System;

public class SimpleListModel : IUIListModel {
	Object[] data;

	public Object getElementAt (int index) {
		return data[index];
	}

	public int getSize () {
		return data.Length;
	}

	public void setData (Object[] newArrayOfData) {
		data = newArrayOfData;
	}
}
