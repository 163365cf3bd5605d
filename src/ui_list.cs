/*
 * Holds the menu's model and selected index. A selection is recorded at once but shown in the next
 * Update, which refreshes every element among its children and then raises ItemSelected with the
 * selected model entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ui_list : MonoBehaviour, IUIList {
    IUIListModel model;
    public Action<System.Object> ItemSelected = (item) => {};
    /// <summary>
    /// -1 means nothing is selected yet.
    /// </summary>
    int selectedIndex = -1;
    private bool newItemHasBeenSelected;

    void Update () {
        if (newItemHasBeenSelected) {
            newItemHasBeenSelected = false;
            List<IUIElementOfList> elementsOfList = gameObject.GetInterfacesInChildren<IUIElementOfList>();
            foreach (IUIElementOfList element in elementsOfList) {
                if (element.getIndexInList() == selectedIndex) {
                    element.showItemAsSelected();
                }
                else {
                    element.showItemAsNotSelected();
                }
            }

            ItemSelected(GetSelectedValue());
        }
    }

    public void onItemSelected (int indexOfSelectedItem) {
        setIndexAsSelected(indexOfSelectedItem);
    }

    public void setIndexAsSelected (int index) {
        // Zero is accepted; only negative indexes throw. Reselecting the current index changes
        // nothing, so ItemSelected fires only when the selection actually changes.
        if (index < 0) {
            throw new Exception("Index must be greater than 0!");
        }
        if (index != selectedIndex) {
            newItemHasBeenSelected = true;
            selectedIndex = index;
        }
    }

    public System.Object GetSelectedValue () {
        System.Object selectedItem = model.getElementAt(selectedIndex);
        return selectedItem;
    }

    public IUIListModel getModel () {
        return this.model;
    }
    public void setModel (IUIListModel model) {
        this.model = model;
    }

    public int GetSelectedIndex () {
        return selectedIndex;
    }
}
