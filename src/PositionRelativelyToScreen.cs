/*
 * A scene value paired with a 2D position, serializable so that Unity can store it inside other
 * objects.
 */
using UnityEngine;

[System.Serializable]
public class PositionRelativelyToScreen
{
    public scenes_enum sceneName;
    public Vector2 position;
}
