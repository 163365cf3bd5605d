/*
 * Swaps which style variant of a castle slot is shown and builds the menu for choosing one.
 * Variants are children of this object whose names contain the slot id and start with the style
 * id; switching activates the matching child and deactivates the rest. Purchases and choices are
 * stored through CastlePreferencesService, coins go through RewardsService, and the finished menu
 * is announced through MenuCreated.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class castle_part_changer : MonoBehaviour {
	/// <summary>
	/// Starts with an empty handler so it can be raised without a null check.
	/// </summary>
	public event Action<GameObject> MenuCreated = (menu) => {};
	[SerializeField] GameObject prefabOfNewMenu;
	public static castle_part_changer Instance {
		get;
		private set;
	}

	/// <summary>
	/// Set in Awake so other objects can reach it from their Start, as castle_parts_loader does.
	/// </summary>
	void Awake () {
		Instance = this;
	}

	void OnDestroy () {
		Instance = null;
	}

	/// <summary>
	/// Tries to replace style of part.
	/// </summary>
	/// <param name="slotId">Slot identifier.</param>
	/// <param name="styleId">Style identifier.</param>
	public void TryToReplaceStyleOfPart (string slotId, string styleId) {
		bool wasPurchasedAlready = CastlePreferencesService.HasStyleBeenPurchased(slotId, styleId);
		// An unpurchased style is bought only when coins suffice; otherwise the method returns and
		// nothing changes. A style already owned is applied without charge.
		if (!wasPurchasedAlready) {
			uint price = CastlePartService.GetPriceOfCastlePart(slotId, styleId);
			bool currentCoinsEnought = RewardsService.isCurrentCoinsAmountEnough(price);
			if (!currentCoinsEnought) {
				return;
			}

			CastlePreferencesService.SaveInfoAboutPurchase(slotId, styleId);
			RewardsService.spendCoins(cost: price);
		}

		ReplaceStyleOfPart(slotId, styleId);
		CastlePreferencesService.SaveChoiceOfStyle(slotId, styleId);
	}

	public void ReplaceStyleOfPart (string slotId, string styleId) {
		List<GameObject> allPartsOfCastle = GameObjectService.getChildren(this.gameObject);
		var partsOfSlot = allPartsOfCastle.Where(x => x.name.Contains(slotId));
		foreach (GameObject objWithRenderer in partsOfSlot) {
			objWithRenderer.SetActive(objWithRenderer.name.StartsWith(styleId));
			objWithRenderer.GetComponent<castle_part>().RemoveHighlighting();
		}
	}

	public void CreateMenu (GameObject partOfCastleToChangeStyleOf) {
		string slotId = CastlePartService.ExtractSlotId(partOfCastleToChangeStyleOf);
		var styleChoices = Enum.GetNames(typeof (CastleStylesEnum));
		string currentStyleId = CastlePartService.ExtractStyleId(partOfCastleToChangeStyleOf);

		// Every style name except the enum member t is offered, including the current one; the
		// count must come to five for the menu factory to accept it.
		var otherStyleChoices = styleChoices.Where(element => element != CastleStylesEnum.t.ToString()).ToArray();

		DataOfStyleOfPart[] dataOfParts = new DataOfStyleOfPart[otherStyleChoices.Length];
		for (int i = 0; i < dataOfParts.Length; i++) {
			string styleId = otherStyleChoices[i];
			var dataOfPart = new DataOfStyleOfPart {
				SlotId = slotId,
				StyleId = styleId,
			};
			if (CastlePreferencesService.HasStyleBeenPurchased(slotId, styleId)) {
				dataOfPart.MarkAsPurchased();
			} else {
				dataOfPart.Price = CastlePartService.GetPriceOfCastlePart(slotId, styleId);
			}

			dataOfParts[i] = dataOfPart;
		}

		SimpleListModel listOfStylesDataModel = new SimpleListModel();
		listOfStylesDataModel.setData(dataOfParts);

		var castleParts = new List<GameObject>();
		// Parts are gathered in the same order as dataOfParts so that each menu slot shows the
		// style its model entry describes.
		foreach (DataOfStyleOfPart dataOfPart in dataOfParts) {
			GameObject castlePartTransfered = GetCastlePart(dataOfPart.SlotId, dataOfPart.StyleId);
			castleParts.Add(castlePartTransfered);
		}

		GameObject menuOfCastleStyle = UIListFactory.CreateMenuOfCastleStyles(prefabOfNewMenu, listOfStylesDataModel, castleParts);
		MenuCreated(menuOfCastleStyle);
	}

	private GameObject GetCastlePart (string slotId, string styleId) {
		var allPartsOfCastle = GameObjectService.getChildren(this.gameObject);
		var part = allPartsOfCastle.FirstOrDefault(x =>
			x.name.Contains(slotId) && x.name.StartsWith(styleId)
		);
		return part;
	}
}
