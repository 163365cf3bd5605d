/*
 * Builds four edges from one prefab, rotated 0, 270, 180 and 90 degrees, in the order
 * Bubble.Reinit places them: left, top, right, bottom.
 */
using UnityEngine;

public class EdgeFactory : AbstractEdgeFactory
{
    public GameObject LeftEdgePrefab;

    public override GameObject[] CreateEdges()
    {
        return new GameObject[] { createEdge(0), createEdge(270), createEdge(180), createEdge(90) };
    }

    private GameObject createEdge(float rotation)
    {
        GameObject edge = GameObject.Instantiate(LeftEdgePrefab) as GameObject;
        edge.transform.localEulerAngles = new Vector3(0, 0, rotation);
        return edge;
    }
}
