/*
 * When the scene starts, reapplies every stored non-default style choice to the castle. It covers
 * slot ids 01 through 27, zero-padded to two digits, plus 00_left and 00_right, 29 in all. It
 * relies on castle_part_changer.Instance having been set in that component's Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class castle_parts_loader : MonoBehaviour {
	const int AMOUNT_OF_SLOTS = 27;
	[SerializeField] GameObject containerOfAllPartsOfCastle;

	void Start () {
		var idsOfSlots = new List<string>();
		for (int i = 1; i <= AMOUNT_OF_SLOTS; i++) {
			string id = i.ToString();
			if (id.Length == 1)
				id = "0" + id;

			idsOfSlots.Add(id);
		}
		idsOfSlots.Add("00_left");
		idsOfSlots.Add("00_right");

		foreach (string id in idsOfSlots) {
			Debug.Log("ID of slot: '" + id + "'");
			if (CastlePreferencesService.HasNonDefaultStyleBeenChosen(id)) {
				string styleId = CastlePreferencesService.GetIdOfSelectedStyle(id);
				Debug.Log("ID of chosen style: '" + styleId);
				castle_part_changer.Instance.ReplaceStyleOfPart(slotId: id, styleId: styleId);
			}
		}
	}
}
