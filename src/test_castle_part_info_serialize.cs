/*
 * Records purchases for two slot and style pairs, reads both back and logs whether each was found.
 */
using UnityEngine;

public class test_castle_part_info_serialize : MonoBehaviour {
	void Start () {
		// i steps through 0 then 2, so the pairs are slot 0 with style a and slot 2 with style c.
		for (int i = 0; i < 4; i+=2) {
			CastlePreferencesService.SaveInfoAboutPurchase(slotId: i.ToString(), styleId: ((char)(i + 97)).ToString()); // 97 - 'a'
		}

		bool hasAllStyleBeenPurchased = true;
		for (int i = 0; i < 4; i+=2) {
			hasAllStyleBeenPurchased = hasAllStyleBeenPurchased &&
				CastlePreferencesService.HasStyleBeenPurchased(slotId: i.ToString(), styleId: ((char)(i + 97)).ToString());
		}

		Debug.Log(hasAllStyleBeenPurchased ? "Castle part info serialization test passed" : "Castle part info serialization test FAILED");
	}
}
