/*
 * Drives one slot of the style menu. It reads its model entry by its fixed index from the parent
 * list, shows the price or an already-purchased icon when not selected, and shows a buy button
 * when selected. Clicks go to the parent list, which calls back showItemAsSelected or
 * showItemAsNotSelected. Pressing buy tries the purchase and then destroys the whole menu, whether
 * or not the style was applied.
 */
using UnityEngine;

public class ui_element_of_list : MonoBehaviour, IUIElementOfList {
	[SerializeField] int indexInList;
	[SerializeField] GameObject highlight;
	[SerializeField] GameObject[] priceRelatedIcons;
	[SerializeField] GameObject alreadyPurchasedIcon;
	[SerializeField] GameObject buttonBuy;
	[SerializeField] TextMesh priceText;
	IUIList list;

	void Start () {
		// The parent's model must be set before this Start runs; the factory sets it in the same
		// call that instantiates the menu.
		list = transform.parent.gameObject.GetInterface<IUIList>();
		DataOfStyleOfPart dataOfPart = list.getModel().getElementAt(indexInList) as DataOfStyleOfPart;
		string priceString = dataOfPart.Price.ToString();
		priceText.text = priceString;

		button buyButton = buttonBuy.GetComponent<button>();
		buyButton.ButtonPressed += (sender, e) => {
			castle_part_changer.Instance.TryToReplaceStyleOfPart(
				slotId: dataOfPart.SlotId,
				styleId: dataOfPart.StyleId
			);
			Object.Destroy(transform.parent.gameObject);
		};

		showItemAsNotSelected();
	}

	void OnMouseUpAsButton () {
		print("Element of list with index '" + indexInList + "' has been pressed!");
		list.onItemSelected(indexInList);
	}

	public int getIndexInList () {
		return indexInList;
	}

	public void showItemAsSelected () {
		Highlight();
		buttonBuy.SetActive(true);
		foreach (GameObject priceRelatedItem in priceRelatedIcons) {
			priceRelatedItem.SetActive(false);
		}
		alreadyPurchasedIcon.SetActive(false);
	}

	public void showItemAsNotSelected () {
		RemoveHighlight();
		buttonBuy.SetActive(false);
		DataOfStyleOfPart data = list.getModel().getElementAt(indexInList) as DataOfStyleOfPart;
		if (data.IsPurchased) {
			alreadyPurchasedIcon.SetActive(true);
			foreach (GameObject priceRelatedItem in priceRelatedIcons) {
				priceRelatedItem.SetActive(false);
			}
		}
		else {
			alreadyPurchasedIcon.SetActive(false);
			foreach (GameObject priceRelatedItem in priceRelatedIcons) {
				priceRelatedItem.SetActive(true);
			}
		}
	}

	public void Highlight () {
		highlight.SetActive(true);
	}

	public void RemoveHighlight () {
		highlight.SetActive(false);
	}

	public GameObject GetButtonBuy () {
		return buttonBuy;
	}

	public GameObject[] GetPriceRelatedItems () {
		return priceRelatedIcons;
	}
}
