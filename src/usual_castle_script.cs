/*
 * Runs the castle scene once the tutorial is done. It plays a welcome sound one frame after start,
 * answers each style pick with a random compliment or a can't-afford sound, and plays a leave
 * sound when home is pressed.
 */
using UnityEngine;
using System.Collections;

public class usual_castle_script : MonoBehaviour {
	[SerializeField] visual_manager visualManager;
	[SerializeField] castle_part_changer castlePartChanger;
	[SerializeField] button homeButton;

	IEnumerator Start () {
		castlePartChanger.MenuCreated += HandleMenuCreated;
		homeButton.ButtonPressed += (sender, e) => {
			StartCoroutine(PlayLeaveSound());
		};
		yield return null;
		yield return StartCoroutine(Coroutines.PlaySound("welcome_back", visualManager));
	}

	void HandleMenuCreated (GameObject menu) {
		ui_list uiList = menu.GetComponent<ui_list>();
		uiList.ItemSelected += (obj) => {
			var data = obj as DataOfStyleOfPart;
			string soundName;
			if (data.IsPurchased || CastlePartService.IsEnoughCoins(data)) {
				var complimentWords = new System.Collections.Generic.List<string>{"fantastic", "perfect", "look_great", "favourite_piece", "love_it", "wonderful"};
				soundName = complimentWords.GetRandomItem();
			}
			else {
				soundName = "can_not_afford";
			}
			visualManager.play(soundName);
		};
	}

	IEnumerator PlayLeaveSound () {
		GameObject transferObject = PrepareTransferObject();
		yield return StartCoroutine(Coroutines.PlaySound("leave", visualManager));
		Destroy(transferObject);
	}

	/// <summary>
	/// Moves the visual manager and this object under a new root kept across scene loads, so the
	/// leave sound keeps playing if the scene changes; PlayLeaveSound destroys that root when the
	/// sound ends.
	/// </summary>
	GameObject PrepareTransferObject () {
		var obj = new GameObject("leave");
		visualManager.transform.parent = obj.transform;
		this.transform.parent = obj.transform;
		DontDestroyOnLoad(obj);
		return obj;
	}
}
