/*
 * Shows the current user's name, age and boy or girl icon from GamePreferences, and opens the
 * profiles menu when its collider is tapped. It hides itself when there are no non-deleted users,
 * and it ignores taps while any listed menu is active.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class profile_bar : MonoBehaviour {

	[SerializeField] private TextMesh ageText;
	[SerializeField] private TextMesh nameText;
	[SerializeField] private Sprite boySprite;
	[SerializeField] private Sprite girlSprite;
	[SerializeField] private Collider2D touchCollider;
	[SerializeField] GameObject inputFieldContainer;
	[SerializeField] GameObject profilesMenu;
	[SerializeField] GameObject playButtonToDisable;

	[SerializeField] GameObject iconObject;

	[SerializeField] GameObject[] menusForIgnoreEvents;

	/// <summary>
	/// True while any listed menu is active; taps then do nothing here.
	/// </summary>
	bool ignoreEvents() {
		foreach (var menu in menusForIgnoreEvents) {
			if (menu.activeSelf)
				return true;
		}

		return false;
	}
	
	int currentId = -1;


	// Use this for initialization
	System.Collections.IEnumerator Start () {
		// Waits one frame before the first Refresh.
		yield return null;
		Refresh ();
	}

	/// <summary>
	/// Redraws only when the current user ID changes, so Update can call it every frame; an ID with
	/// no matching non-deleted user leaves the old text in place.
	/// </summary>
	void Refresh () {
		if (currentId == GamePreferences.GetCurrentID ())
			return;

		currentId = GamePreferences.GetCurrentID ();
		var allusers = GamePreferences.GetUsersList ().Where (x => !x.deleted);

		if (!allusers.Any ()) {
			gameObject.SetActive(false);
		}
		else
		{
			var user = allusers.Where (info => info.id == GamePreferences.GetCurrentID () ).FirstOrDefault ();
			if (user == null)
				return;
			ageText.text = user.age.ToString ();
			nameText.text = user.firstname;
			iconObject.GetComponent<SpriteRenderer>().sprite = user.boy ? boySprite : girlSprite;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (ignoreEvents ()) {
			return;
		}

		// A tap on touchCollider hides the name input and the play button and shows the profiles
		// menu.
		if (Input.GetMouseButtonDown(0))
		{
			var point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			var hitColliders = Physics2D.OverlapPointAll(point);  
			foreach (var hitCollider in hitColliders) {
				if (hitCollider == touchCollider)
				{
					inputFieldContainer.SetActive (false);
					playButtonToDisable.SetActive(false);
					profilesMenu.SetActive(true);
				}
			}
		}

		Refresh ();
	}
}
