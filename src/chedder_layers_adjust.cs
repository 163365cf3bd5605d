using UnityEngine;

/* Adjusts renderers of child objects to be compliant with the renderer, this script is attached to-
 * */
public class chedder_layers_adjust : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		// Copies this renderer's sorting layer and order to every child renderer, once at start.
		Renderer myComponent = GetComponent<Renderer> ();
		int layerId = myComponent.sortingLayerID;
		string layerName = myComponent.sortingLayerName;
		int layerOrder = myComponent.sortingOrder;
		// Passing true includes inactive children, and the result also contains this object's own
		// renderer.
		foreach (Renderer rendererComponent in GetComponentsInChildren<Renderer>(true))
		{
			rendererComponent.sortingLayerID = layerId;
			rendererComponent.sortingLayerName = layerName;
			rendererComponent.sortingOrder = layerOrder;
		}
	}
}
