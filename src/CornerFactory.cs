/*
 * Builds four corners as copies of one prefab, each turned about z by 0, 270, 90 or 180 degrees.
 */
using UnityEngine;

public class CornerFactory : AbstractCornerFactory {
	public GameObject TopLeftCornerPrefab;

	public override GameObject[] CreateCorners() {
		GameObject leftTop = createCorner(0);
		GameObject rightTop = createCorner(270);
		GameObject rightBottom = createCorner(90);
		GameObject leftBottom = createCorner(180);

		return new GameObject[] { leftTop, rightTop, leftBottom, rightBottom };
	}

	/// <summary>
	/// Each call instantiates a new copy, and the rotation is set in degrees before the copy is
	/// parented.
	/// </summary>
	private GameObject createCorner(float rotation) {
		GameObject corner = GameObject.Instantiate(TopLeftCornerPrefab) as GameObject;
		corner.transform.localEulerAngles = new Vector3(0, 0, rotation);
		return corner;
	}
}
