/*
 * Runs the first-visit castle tutorial as one coroutine of narrated steps. It points at a part,
 * waits for the style menu, highlights each menu item and its prices, waits for a cheap item to be
 * picked, points at that item's buy button, waits for the menu to close, and then points at the
 * home button. Between steps it changes which colliders are passed to
 * GameService.RedisableColliders, steering the user to one target at a time. The menu reference is
 * filled by the MenuCreated event and read by every later step.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class tutorial_castle_script : MonoBehaviour {
	[SerializeField] visual_manager visualManager;
	[SerializeField] castle_part_changer castlePartChanger;
	[SerializeField] GameObject homeButton;
	[SerializeField] castle_part[] partsTohighlight;
	[SerializeField] GameObject arrowToPart1;
	[SerializeField] GameObject arrowToPart2;
	[SerializeField] GameObject arrowToBuyButton;
	[SerializeField] GameObject arrowToHomeButton;
	GameObject menu;

	IEnumerator Start () {
		GameService.RedisableColliders();

		// Subscribed before any waiting so the menu opened by the first click is not missed.
		castlePartChanger.MenuCreated += HandleMenuCreated;

		yield return playSound("extra_first_build_castle4");
		yield return playSound("extra_first_build_castle5");
		yield return StartCoroutine(FlickerStarCounter());
		yield return playSound("extra_first_build_castle6");
		arrowToPart1.SetActive(true);

		yield return StartCoroutine(HighlightCastlePart());
		arrowToPart1.SetActive(false);
		yield return playSound("extra_first_build_castle7");
		yield return StartCoroutine(HighlightPartsOneByOne());

		yield return playSound("extra_first_build_castle8");
		yield return StartCoroutine(HighlightStars());

		arrowToPart2.SetActive(true);
		yield return playSound("extra_first_build_castle9");
		yield return StartCoroutine(WaitItemSelection());
		arrowToPart2.SetActive(false);

		yield return playSound("extra_first_build_castle10");
		arrowToBuyButton.SetActive(true);
		yield return StartCoroutine(HighlightCheckMark());
		yield return StartCoroutine(WaitMenuClosing());
		arrowToBuyButton.SetActive(false);

		yield return playSound("extra_first_build_castle11");
		Collider2D[] collidersOfHomeButton = new Collider2D[]{homeButton.collider2D};
		GameService.RedisableColliders(collidersOfHomeButton);
		arrowToHomeButton.SetActive(true);
	}

	void HandleMenuCreated (GameObject obj) {
		menu = obj;
		GameService.RedisableColliders();
	}

	Coroutine playSound (string soundName) {
		return StartCoroutine(Coroutines.PlaySound(soundName, visualManager));
	}

	IEnumerator FlickerStarCounter () {
		GameObject rewardPanel = rewards_system.GetInstance().RewardPanel;
		if (rewardPanel == null) {
			yield return true;
		}
		yield return StartCoroutine(Coroutines.Flicker(rewardPanel, 3));
	}

	IEnumerator HighlightCastlePart () {
		foreach (castle_part item in partsTohighlight) {
			item.Highlight();
		}
		GameService.RedisableColliders(partsTohighlight.Select(p => p.collider2D).ToArray());

		// The parts are already highlighted at this point, so a single click on one of them opens
		// the menu; the step ends once HandleMenuCreated has stored it.
		while (menu == null) {
			yield return null;
		}
		foreach (castle_part item in partsTohighlight) {
			item.RemoveHighlighting();
		}
	}

	IEnumerator HighlightPartsOneByOne () {
		List<ui_element_of_list> menuItems = menu.GetComponentsInChildren<ui_element_of_list>().ToList();
		// Sorted by slot index so the items light up in list order, half a second each, which is
		// 2.5 seconds for five items.
		menuItems.Sort((ui_element_of_list a, ui_element_of_list b) => a.getIndexInList().CompareTo(b.getIndexInList()));
		foreach (ui_element_of_list item in menuItems) {
			item.Highlight();
			yield return new WaitForSeconds(0.5f);
			item.RemoveHighlight();
		}
	}

	IEnumerator HighlightStars () {
		List<ui_element_of_list> menuItems = menu.GetComponentsInChildren<ui_element_of_list>().ToList();
		List<GameObject> priceElements = new List<GameObject>();
		foreach (var item in menuItems) {
			priceElements.AddRange(item.GetPriceRelatedItems());
		}

		yield return StartCoroutine(Coroutines.Flicker(priceElements, 3));
	}

	IEnumerator WaitItemSelection () {
		ui_list list = menu.GetComponent<ui_list>();
		IUIListModel listModel = list.getModel();
		// Indexes are stored boxed, and List.Contains compares them with Equals, so the int values
		// from GetSelectedIndex and getIndexInList still match.
		List<object> indexesOfPartsWhichCosts1 = new List<object>();
		for (int i = 0; i < listModel.getSize(); i++) {
			var item = listModel.getElementAt(i);
			if (item is DataOfStyleOfPart) {
				var partData = item as DataOfStyleOfPart;
				// Entries priced at 2 or less are the only items the user may pick here.
				if (partData.Price <= 2) {
					indexesOfPartsWhichCosts1.Add(i);
				}
			}
		}

		ui_element_of_list[] menuItems = menu.GetComponentsInChildren<ui_element_of_list>();
		GameService.RedisableColliders(menuItems.Where(item => indexesOfPartsWhichCosts1.Contains(item.getIndexInList()))
			.Select(item => item.collider2D)
			.ToArray()
		);
		// Polls every frame until the selected index is one of the allowed ones; it starts at -1,
		// so the loop body runs at least once. A mouse release over another item's renderer bounds
		// plays the can't-afford sound instead.
		while (!indexesOfPartsWhichCosts1.Contains(list.GetSelectedIndex())) {
			if (Input.GetMouseButtonUp(0)) {
				Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				GameObject[] wrongItems = menuItems.Where(item => !indexesOfPartsWhichCosts1.Contains(item.getIndexInList()))
				.Select(item => item.gameObject)
				.ToArray()
				;
				foreach (GameObject wrongItem in wrongItems) {
					Bounds bounds = wrongItem.GetRendererBounds();
					if (bounds.Contains(new Vector3(mousePosition.x, mousePosition.y, wrongItem.transform.position.z))) {
						visualManager.play("can_not_afford");
						break;
					}
				}
			}
			yield return null;
		}
		GameService.RedisableColliders();
	}

	IEnumerator HighlightCheckMark () {
		ui_list list = menu.GetComponent<ui_list>();
		var menuItems = menu.GetComponentsInChildren<ui_element_of_list>().ToList();
		// WaitItemSelection has already made the selected index an allowed one, so First finds the
		// matching item.
		var selectedItem = menuItems.First(item => item.getIndexInList() == list.GetSelectedIndex());
		GameService.RedisableColliders(new Collider2D[]{selectedItem.GetButtonBuy().collider2D});
		yield return null;
	}

	IEnumerator WaitMenuClosing () {
		// The buy button's handler destroys the menu, and Unity's overloaded equality then reports
		// the destroyed object as null, which ends the wait.
		while (menu != null) {
			yield return null;
		}
		GameService.RedisableColliders();
	}

	void FlickerHomeButton () {
		var highlight = highlight_via_blink.AddToGameObject(homeButton, 0.3f);
		highlight.Highlight();
	}
}
