/*
 * Lets a castle part be chosen by clicking: a click dims the part's sprites to 70% brightness as a
 * highlight and clears the highlight of sibling parts. A click on a part that is already
 * highlighted also asks castle_part_changer to open the style menu for it.
 */
using UnityEngine;

public class castle_part : MonoBehaviour {
	private bool partIsHighlighted;
	void OnMouseUpAsButton () {
		if (partIsHighlighted) {
			var partChanger = castle_part_changer.Instance;
			partChanger.CreateMenu(this.gameObject);
		}
		Highlight();

		foreach (Transform brother in this.transform.parent) {
			if (brother.gameObject == this.gameObject)
				continue;

			var slotOfPresumablySecondStyle = brother.GetComponent<castle_part>();
			if (slotOfPresumablySecondStyle != null) {
				slotOfPresumablySecondStyle.RemoveHighlighting();
			}
		}
	}

	private void ChangeBrightness (float percentOfBrightness) {
		SpriteRenderer[] allRenderers = this.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer renderer in allRenderers) {
			SpriteRendererService.changeBrightnessOfStandardSprite(renderer, percentOfBrightness);
		}
	}

	public void RemoveHighlighting () {
		ChangeBrightness(1f);
		partIsHighlighted = false;
	}

	public void Highlight () {
		ChangeBrightness(0.7f);
		partIsHighlighted = true;
	}
}
