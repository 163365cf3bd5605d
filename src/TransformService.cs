using UnityEngine;

/// <summary>
/// Parenting and placing of objects relative to others.
/// </summary>
public class TransformService
{
    /// <summary>
    /// Makes child a child of parent. Unless worldPositionStays, it keeps its local values, so
    /// its old position becomes an offset from the parent.
    /// </summary>
    public static void MoveGameObjectIntoAnotherAsChildPlusParentOffset(GameObject child, GameObject parent, bool worldPositionStays)
    {
        if (worldPositionStays)
            child.transform.parent = parent.transform;
        else
            child.SetParentSavingLocalTransform(parent);
    }

    /// <summary>
    /// Moves the object so the centre of its renderers lies at the centre of the rectangle, given
    /// in the coordinates of the object's parent.
    /// </summary>
    public static void centerObjectAtRectangle(GameObject gameObject, Rect rectangle)
    {
        Transform transform = gameObject.transform;
        Vector3 offsetOfBounds = gameObject.GetRendererBounds().center - transform.position;
        transform.localPosition = new Vector3(rectangle.center.x, rectangle.center.y, transform.localPosition.z);
        transform.position -= new Vector3(offsetOfBounds.x, offsetOfBounds.y, 0);
    }

    /// <summary>
    /// Draws every renderer of the object on the sorting layer of the given renderer,
    /// inFrontOfWhom orders above it.
    /// </summary>
    public static void placeObjectIn2dAtSameLayer(GameObject gameObject, Renderer renderer, int inFrontOfWhom)
    {
        foreach (Renderer objectRenderer in gameObject.GetComponentsInChildren<Renderer>(true))
        {
            objectRenderer.sortingLayerID = renderer.sortingLayerID;
            objectRenderer.sortingOrder = renderer.sortingOrder + inFrontOfWhom;
        }
    }
}
