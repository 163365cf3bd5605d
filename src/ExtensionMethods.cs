using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Extension methods for lists, game objects, transforms and chess piece colours.
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// A random element, or the default value when the list is empty.
    /// </summary>
    public static T GetRandomItem<T>(this List<T> list)
    {
        if (list.Count == 0)
        {
            return default(T);
        }
        return list[Random.Range(0, list.Count)];
    }

    /// <summary>
    /// The first component of the object that implements T, or null.
    /// </summary>
    public static T GetInterface<T>(this GameObject gameObject)
    {
        return gameObject.GetComponents<Component>().OfType<T>().FirstOrDefault();
    }

    public static List<T> GetInterfacesInChildren<T>(this GameObject gameObject)
    {
        return gameObject.GetComponentsInChildren<Component>().OfType<T>().ToList();
    }

    public static void DestroyComponentsInChildren<T>(this GameObject gameObject) where T : Component
    {
        foreach (T component in gameObject.GetComponentsInChildren<T>(true))
        {
            Object.Destroy(component);
        }
    }

    /// <summary>
    /// Bounds of every active renderer of the hierarchy; an empty box at the object's position
    /// when there is none.
    /// </summary>
    public static Bounds GetRendererBounds(this GameObject gameObject)
    {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        Bounds bounds = renderers.Length > 0 ? renderers[0].bounds : new Bounds(gameObject.transform.position, Vector3.zero);
        foreach (Renderer renderer in renderers)
        {
            bounds.Encapsulate(renderer.bounds);
        }
        return bounds;
    }

    public static void SetX(this Transform transform, float x)
    {
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    public static void SetX(this GameObject gameObject, float x)
    {
        gameObject.transform.SetX(x);
    }

    /// <summary>
    /// Makes the object a child of parent, keeping its local position, rotation and scale as they were.
    /// </summary>
    public static void SetParentSavingLocalTransform(this GameObject gameObject, GameObject parent)
    {
        Transform transform = gameObject.transform;
        Vector3 localPosition = transform.localPosition;
        Quaternion localRotation = transform.localRotation;
        Vector3 localScale = transform.localScale;
        transform.parent = parent.transform;
        transform.localPosition = localPosition;
        transform.localRotation = localRotation;
        transform.localScale = localScale;
    }

    /// <summary>
    /// The objects that carry a textbox.
    /// </summary>
    public static List<GameObject> ExtractTextboxes(this IEnumerable<GameObject> gameObjects)
    {
        return gameObjects.Where(go => go.GetComponent<textbox>() != null).ToList();
    }

    public static bool IsWhite(this chess_piece.Colors color)
    {
        return color == chess_piece.Colors.White;
    }
}
