/*
 * Shows in this object's GUIText where a target sprite's transform position lies inside its
 * renderer bounds.
 */
using UnityEngine;

public class indicator_of_bounds : MonoBehaviour
{
	[SerializeField]
    GameObject obj;
	
	// Use this for initialization
	void Start () {
        Bounds b = obj.GetComponent<SpriteRenderer>().bounds;

        var ps = (Vector2)obj.transform.position;

        var cn = (Vector2)b.center;
        var mn = (Vector2)b.min;
        var sz = (Vector2)b.size;

        // pv expresses the position as a fraction of the bounds; for example, position (1, 1) with
        // min (0, 0) and size (2, 4) gives pv (0.5, 0.25).
        var df = ps - mn;
        var pv = new Vector2(df.x / sz.x, df.y / sz.y);
	
		GetComponent<GUIText>().text = "ps: "+ps+", cn: "+cn+", mn: "+mn+", sz: " + sz+", pv: "+pv;
	}
}
