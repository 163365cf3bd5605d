using UnityEngine;

public class TextFactory : MonoBehaviour {

	public Font font;
	public GameObject textMeshPrefab;

	// fontSize  -  Только оно отвечает за ращмер шрифта.
	// maxWidth  -  Может выходить за диапазоны, устанавливай его при 0.5f сам, что бы текст не выходиня за границы.
	public GameObject CreateText(string text, int fontSize = 36, float maxWidth = 10f) {
		GameObject textObject = Instantiate(textMeshPrefab) as GameObject;
		TextMesh textMesh = textObject.GetComponent<TextMesh>();
		textMesh.fontSize = fontSize;
		textMesh.font = font;
		TextArea textArea = textObject.GetComponent<TextArea>();
		textArea.MaxWidth = maxWidth;
		textArea.Text = text;
		// Wrapping measures rendered width, so font and size must be set first.
		textArea.RedrawText();
		MeshRenderer meshRenderer = textObject.GetComponent<MeshRenderer>();
		meshRenderer.sortingLayerID = 3;
		// A high order draws the text over lower-ordered renderers in the same layer.
		meshRenderer.sortingOrder = 100;
		return textObject;
	}
}
