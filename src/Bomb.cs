/*
 * Spawns an explosion effect, pushes each collider within the radius that has a 2D rigidbody away
 * from the bomb, then destroys the bomb object.
 */
using UnityEngine;

public class Bomb : MonoBehaviour 
{
	[SerializeField]
	private GameObject explosionPrefab;
	[SerializeField]
	private float radius = 5f;
	[SerializeField]
	private float power = 10f;


	public void Explode()
	{
		var explosionPosition = (Vector2) transform.position;
		// The prefab's own position is used as an offset from the bomb.
		var explosion = Instantiate(explosionPrefab, explosionPrefab.transform.position + transform.position, 
			transform.rotation) as GameObject;

		var colliders = Physics2D.OverlapCircleAll(explosionPosition, radius);		

		foreach(var collider in colliders)
		{
			if(collider && collider.rigidbody2D)
				AddExplosionForce(collider.rigidbody2D, explosionPosition, power, radius);
		}

		Destroy (gameObject);
	}

	public static void AddExplosionForce(Rigidbody2D body, Vector3 explosionPosition, float explosionForce, float explosionRadius)
	{
		var dir = (body.transform.position - explosionPosition);
		// Force fades linearly with distance: with radius 5, a body 2 units away gets 1 - 2/5 =
		// 0.6 of the power.
		var wearoff = 1 - (dir.magnitude / explosionRadius);
		body.AddForce(dir.normalized * explosionForce * wearoff);
	}
}
