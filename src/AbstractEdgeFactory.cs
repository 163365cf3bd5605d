/*
 * Base component whose subclasses build the edge objects a bubble stretches around its text.
 */
using UnityEngine;

public abstract class AbstractEdgeFactory : MonoBehaviour {
	public abstract GameObject[] CreateEdges();
}
