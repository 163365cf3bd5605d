using UnityEngine;

/// <summary>
/// Enabled to close the profiles menu: hides the menu, shows again what was hidden when it opened,
/// then turns itself off.
/// </summary>
public class close_profiles : MonoBehaviour {
	[SerializeField] GameObject[] objectsToHide;
	[SerializeField] GameObject[] objectsToShow;

	void Update () {
		foreach (var obj in objectsToHide) {
			obj.SetActive(false);
		}
		foreach (var obj in objectsToShow) {
			obj.SetActive(true);
		}
		enabled = false;
	}
}
