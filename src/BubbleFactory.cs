/*
 * Wraps an existing text object in a bubble. It creates an empty root and reparents the text,
 * corners, edges and a filler instance under it. It then positions the root by the chosen pivot.
 * Last, it adds a Bubble component, hands it the parts and the size, and calls Reinit to lay out
 * the frame.
 */
using UnityEngine;

public class BubbleFactory : MonoBehaviour {
	public GameObject FillerPrefab;
	public AbstractCornerFactory CornerFactory;
	public AbstractEdgeFactory EdgeFactory;
	
	public GameObject CreateBubble(Vector3 localPosition, GameObject textObject, SpriteAlignment pivot = SpriteAlignment.Center, Transform parentTransform = null) {
		GameObject bubble = new GameObject("bubble");
		textObject.transform.parent = bubble.transform;
		// The bubble size is the text renderer's world-space bounds, measured once here. The frame
		// does not follow later changes to the text.
		Vector2 bubbleSize = textObject.renderer.bounds.size;
		GameObject[] corners = CornerFactory.CreateCorners();
		foreach (GameObject corner in corners) {
			corner.transform.parent = bubble.transform;
		}
		GameObject[] edges = EdgeFactory.CreateEdges();
		for (int i = 0; i < edges.Length; i++) {
			GameObject edge = edges[i];
			edge.transform.parent = bubble.transform;
		}
		GameObject filler = GameObject.Instantiate(FillerPrefab) as GameObject;
		filler.transform.parent = bubble.transform;
		// Without a parent, the root stays at the top level of the scene, and localPosition acts
		// as a world position.
		if (parentTransform != null) {
			bubble.transform.parent = parentTransform;
		}
		positionBubble(bubble, localPosition, bubbleSize / 2f, pivot);
		Bubble bubbleComponent = bubble.AddComponent<Bubble>();
		bubbleComponent.Size = bubbleSize;
		bubbleComponent.Corners = corners;
		bubbleComponent.Edges = edges;
		bubbleComponent.Filler = filler;
		bubbleComponent.Text = textObject;
		bubbleComponent.Reinit();
		return bubble;
	}
	
	/// <summary>
	/// Moves the root so that the pivot's point of the bubble lands on position. For example,
	/// BottomLeft with position (0, 0) and extents (1, 0.5) puts the center at (1, 0.5). Center,
	/// and any alignment not listed, leave the position unchanged.
	/// </summary>
	void positionBubble(GameObject bubble, Vector3 position, Vector2 extents, SpriteAlignment pivot) {
		float newX = position.x;
		float newY = position.y;
		switch (pivot) {
		case SpriteAlignment.BottomCenter:
			newY = position.y + extents.y;
			break;
		case SpriteAlignment.BottomLeft:
			newX = position.x + extents.x;
			newY = position.y + extents.y;
			break;
		case SpriteAlignment.BottomRight:
			newX = position.x - extents.x;
			newY = position.y + extents.y;
			break;
		case SpriteAlignment.Center:
			break;
		case SpriteAlignment.LeftCenter:
			newX = position.x + extents.x;
			break;
		case SpriteAlignment.RightCenter:
			newX = position.x - extents.x;
			break;
		case SpriteAlignment.TopCenter:
			newY = position.y - extents.y;
			break;
		case SpriteAlignment.TopLeft:
			newX = position.x + extents.x;
			newY = position.y - extents.y;
			break;
		case SpriteAlignment.TopRight:
			newX = position.x - extents.x;
			newY = position.y - extents.y;
			break;
		}
		bubble.transform.localPosition = new Vector3(newX, newY, position.z);
	}
}
