/*
 * Lists up to five non-deleted users, sorted by their order value, in fixed slots showing name,
 * age and icon. The player can highlight a user, switch to that user, or delete it after
 * confirmation. The first empty slot offers creating a new user, which opens createUserMenu and
 * hides this menu. The confirmation buttons are subscribed only while the menu is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class profile_choice_menu : MonoBehaviour
{

	private static readonly string createNewString = "<Create New>";

	[SerializeField] private GameObject[] nameTexts;
	[SerializeField] private GameObject[] ageTexts;
	[SerializeField] private GameObject[] iconObjects;
	[SerializeField] private GameObject[] highInput;

	[SerializeField] private TextMesh[] createNewMeshes;

	[SerializeField] private Collider2D[] inputColliders;
	[SerializeField] private Collider2D deleteButton;
	[SerializeField] private Collider2D changeButton;
	[SerializeField] private GameObject closeScriptObject;
	[SerializeField] Sprite boySprite;
	[SerializeField] Sprite girlSprite;
	[SerializeField] GameObject confirmationMenu;
	[SerializeField] GameObject createUserMenu;

	[SerializeField] button yesConfirm;
	[SerializeField] button noConfirm;

	[SerializeField] GameObject[] menusForIgnoreEvents;

	bool ignoreEvents() {
		foreach (var menu in menusForIgnoreEvents) {
			if (menu.activeSelf)
				return true;
		}

		return false;
	}
	
	List<GamePreferences.UserInfo> users;
	
	int currentHighlight = -1;

	/// <summary>
	/// Rebuilds the five slots from GamePreferences, so each slot array needs at least five
	/// entries. With clearHighlight the current user's slot is highlighted; otherwise every
	/// highlight is turned off and the caller sets its own.
	/// </summary>
	void Refresh(bool clearHighlight = true) {
		if (clearHighlight)
			currentHighlight = -1;
		users = GamePreferences.GetUsersList().Where (x => !x.deleted).ToList ();
		users.Sort ((a, b) => a.order.CompareTo (b.order));
		for (int i = 0; i < 5; i++) {
			createNewMeshes[i].text = string.Empty;
			highInput[i].SetActive(false);
			if (i >= users.Count) {
				nameTexts[i].GetComponent<TextMesh>().text = string.Empty;
				ageTexts[i].GetComponent<TextMesh>().text = string.Empty;
				iconObjects[i].GetComponent<SpriteRenderer>().sprite = null;
			}
			else {
				var user = users[i];
				
				nameTexts[i].GetComponent<TextMesh>().text = user.firstname;
				ageTexts[i].GetComponent<TextMesh>().text = user.age.ToString();
				iconObjects[i].GetComponent<SpriteRenderer>().sprite = user.boy ? boySprite : girlSprite;
				
				if (user.id == GamePreferences.GetCurrentID() && clearHighlight) {
					currentHighlight = i;
					highInput[currentHighlight].SetActive(true);
				}
			}
		}
		// The slot right after the last user shows the create-new label, which Update checks
		// before opening the create menu; with five users no slot shows it.
		if (users.Count < 5) {
			createNewMeshes[users.Count].text = createNewString;
		}
	}

	void OnEnable () {
		Refresh ();
		yesConfirm.ButtonPressed += new EventHandler(HandleConfimationYes);
		noConfirm.ButtonPressed += new EventHandler(HandleConfirmationNo);
	}

	void OnDisable () {
		// A new delegate for the same method and target removes the one added in OnEnable, since
		// delegates compare by method and target.
		yesConfirm.ButtonPressed -= new EventHandler(HandleConfimationYes);
		noConfirm.ButtonPressed -= new EventHandler(HandleConfirmationNo);
	}
	
	void HandleConfimationYes(object sender, EventArgs args)
	{
		DeleteSelected();
		confirmationMenu.SetActive(false);
	}
	void HandleConfirmationNo(object sender, EventArgs args)
	{
		confirmationMenu.SetActive(false);
	}
	
	/// <summary>
	/// Relies on currentHighlight being a valid slot, which Update checks before opening the
	/// confirmation menu.
	/// </summary>
	void DeleteSelected () {
		GamePreferences.DelUser(users[currentHighlight].id);
		Refresh ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (ignoreEvents()) {
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			var point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			var hitColliders = Physics2D.OverlapPointAll(point);  
			
			int i = 0;
			bool found = false;
			
			// i ends as the index of the first input collider that was hit, and it matches the
			// user slots by position.
			foreach (var inputCollider in inputColliders) {
				if (hitColliders.Any (c => c == inputCollider))
				{
					found = true;
					break;
				}
				i++;
			}

			if (found) {
				if (i < users.Count) {
					currentHighlight = i;
					Refresh (false);
					highInput[currentHighlight].SetActive(true);
					return;
				}
				else if (i == users.Count && createNewMeshes[i].text == createNewString) {
					// Only the slot right after the last user opens the create menu, and only
					// while it shows the create-new label.
					createUserMenu.SetActive(true);
					gameObject.SetActive(false);
					return;
				}
			}

			if (hitColliders.Any (c => c == deleteButton) && currentHighlight >= 0) {
				confirmationMenu.SetActive(true);
			}
			else if (hitColliders.Any (c => c == changeButton) && currentHighlight >= 0) {
				// Makes the highlighted user current and enables the close_profiles component.
				GamePreferences.SetUser(users[currentHighlight].id);
				closeScriptObject.GetComponent<close_profiles>().enabled = true;

			}
		}
	}
}
