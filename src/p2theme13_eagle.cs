/*
 * Moves the object left at xSpeed units per second every frame.
 */
using UnityEngine; //MonoBehaviour

public class p2theme13_eagle : MonoBehaviour {
	[SerializeField] private float xSpeed;

	void Update () {
		transform.position += new Vector3(-xSpeed, 0f) * Time.deltaTime;
	}
}
