using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finding, cloning, measuring and placing game objects.
/// </summary>
public class GameObjectService
{
    /// <summary>
    /// The direct children of the object.
    /// </summary>
    public static List<GameObject> getChildren(GameObject gameObject)
    {
        List<GameObject> children = new List<GameObject>();
        foreach (Transform child in gameObject.transform)
        {
            children.Add(child.gameObject);
        }
        return children;
    }

    public static GameObject createActiveCloneOfObject(GameObject original)
    {
        GameObject clone = (GameObject)Object.Instantiate(original);
        clone.SetActive(true);
        return clone;
    }

    public static GameObject FindRootGameObject(GameObject gameObject)
    {
        return gameObject.transform.root.gameObject;
    }

    /// <summary>
    /// The point of the object's renderer bounds on the given side. Sides runs row by row over a
    /// 3x3 grid from the top left, so the column is value % 3 and the row value / 3.
    /// </summary>
    public static Vector2 CalculatePointOfGameObject(GameObject gameObject, Sides side)
    {
        Bounds bounds = gameObject.GetComponent<Renderer>().bounds;
        int column = (int)side % 3;
        int row = (int)side / 3;
        return new Vector2(bounds.min.x + bounds.size.x * column * 0.5f, bounds.max.y - bounds.size.y * row * 0.5f);
    }

    /// <summary>
    /// Where the object's position lies in its renderer bounds, as fractions (0..1) from the
    /// bottom left: the normalized pivot a sprite of the same placement needs.
    /// </summary>
    public static Vector2 calculatePivotOfSpriteObject(GameObject gameObject)
    {
        Bounds bounds = gameObject.GetComponent<Renderer>().bounds;
        Vector3 position = gameObject.transform.position;
        return new Vector2((position.x - bounds.min.x) / bounds.size.x, (position.y - bounds.min.y) / bounds.size.y);
    }

    /// <summary>
    /// Puts the object at the given fraction of the screen (0,0 bottom left, 1,1 top right) as
    /// the main camera sees it, keeping its z.
    /// </summary>
    public static void placeRelativelyToScreen(GameObject gameObject, Vector2 fractionOfScreen)
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(new Vector3(fractionOfScreen.x * Screen.width, fractionOfScreen.y * Screen.height, 0));
        gameObject.transform.position = new Vector3(point.x, point.y, gameObject.transform.position.z);
    }

    /// <summary>
    /// Scales the object evenly so its renderers fill the given part of the rectangle along the
    /// tighter side.
    /// </summary>
    public static void scaleObjectToFitRectangle(GameObject gameObject, Rect rectangle, float percentOfRectangleOccupied)
    {
        Vector3 size = gameObject.GetRendererBounds().size;
        float factor = Mathf.Min(rectangle.width * percentOfRectangleOccupied / size.x,
            rectangle.height * percentOfRectangleOccupied / size.y);
        gameObject.transform.localScale *= factor;
    }
}
