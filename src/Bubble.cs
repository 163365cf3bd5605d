/*
 * Lays out a bubble frame around a rectangle of Size, centered on the bubble's local origin.
 * BubbleFactory sets Corners, Edges, Filler, Text and Size through the properties, then calls
 * Reinit. Reinit places the corner and edge objects just outside that rectangle and stretches the
 * edges and the filler to match it.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {
	private const int PIX_TO_UNITS = 100;

	private Vector2 size;
	private GameObject[] corners;
	private GameObject[] edges;
	private GameObject filler;
	private GameObject text;

	public void Reinit() {
		positionEdgeOrCorner(corners[0], new Vector2(-1f, 1f), size);
		positionEdgeOrCorner(corners[1], new Vector2(1f, 1f), size);
		positionEdgeOrCorner(corners[2], new Vector2(1f, -1f), size);
		positionEdgeOrCorner(corners[3], new Vector2(-1f, -1f), size);
		positionEdgeOrCorner(edges[0], new Vector2(-1f, 0f), size);
		positionEdgeOrCorner(edges[1], new Vector2(0f, 1f), size);
		positionEdgeOrCorner(edges[2], new Vector2(1f, 0f), size);
		positionEdgeOrCorner(edges[3], new Vector2(0f, -1f), size);
		
		for (int i = 0; i < edges.Length; i++) {
			GameObject edge = edges[i];
			// Even indexes (0 and 2, the left and right offsets) are stretched along y by the
			// height, and odd ones by the width, scaled by 100. For example, size (2, 1) gives the
			// left edge y scale 100 and the top edge y scale 200.
			edge.transform.localScale = new Vector3(1f, (i % 2 == 0? size.y : size.x) * PIX_TO_UNITS, 1f);
		}
		filler.transform.localScale = size * PIX_TO_UNITS;
	}
	
	private void positionEdgeOrCorner(GameObject edge, Vector2 offset, Vector2 bubbleSize) {
		// Extents come from the world-space renderer bounds, so each piece sits half its own size
		// outside the rectangle. With size.x 2, extents.x 0.1 and offset.x -1, it lands at x =
		// -1.1.
		Vector3 extents = edge.renderer.bounds.extents;
		edge.transform.localPosition = new Vector2(offset.x * (bubbleSize.x/2f + extents.x), offset.y * (bubbleSize.y/2f + extents.y));
	}

	public Vector2 Size {
		get { return size; }
		set { size = value; }
	}
	public GameObject[] Corners {
		get { return corners; }
		set { corners = value; }
	}
	public GameObject[] Edges {
		get { return edges; }
		set { edges = value; }
	}
	public GameObject Filler {
		get { return filler; }
		set { filler = value; }
	}
	public GameObject Text {
		get { return text; }
		set { text = value; }
	}
}
