/*
 * Base component whose subclasses build the corner objects a bubble frames itself with.
 */
using UnityEngine;

public abstract class AbstractCornerFactory : MonoBehaviour {

	public abstract GameObject[] CreateCorners();
}
