using System.Linq;
using UnityEngine;

/// <summary>
/// The mouse as the main camera sees it.
/// </summary>
public class InputUtils
{
    /// <summary>
    /// True in the frame the left button goes down on the button's collider.
    /// </summary>
    public static bool HasButtonBeenPressed(button button)
    {
        return isMouseDownOn(button.GetComponent<Collider2D>());
    }

    public static Collider2D OverlapMousePosition()
    {
        return Physics2D.OverlapPoint(MouseWorldPosition());
    }

    public static Collider2D[] getAllCollidersAtMousePosition()
    {
        return Physics2D.OverlapPointAll(MouseWorldPosition());
    }

    /// <summary>
    /// True in the frame the left button goes down over the collider, even under others.
    /// </summary>
    public static bool isMouseDownOn(Collider2D collider)
    {
        return Input.GetMouseButtonDown(0) && getAllCollidersAtMousePosition().Contains(collider);
    }

    static Vector2 MouseWorldPosition()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
}
