using UnityEngine;

/// <summary>
/// Bounds of the layers that move in parallax.
/// </summary>
public class parallaxer
{
    /// <summary>
    /// Bounds of the object's own renderer, or of every renderer of its hierarchy.
    /// </summary>
    public static Bounds getObjectBounds(GameObject gameObject, bool withChildren)
    {
        return withChildren ? gameObject.GetRendererBounds() : gameObject.GetComponent<Renderer>().bounds;
    }
}
