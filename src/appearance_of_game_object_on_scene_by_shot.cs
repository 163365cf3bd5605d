using System;
using UnityEngine;

/// <summary>
/// The object appears as if shot: from a point at its position it flies to targetPosition while
/// growing to targetScale, moved by movementScript.
/// </summary>
public class appearance_of_game_object_on_scene_by_shot : MonoBehaviour, IAppearanceOfGameObjectOnScene
{
    public object_movement_script movementScript;

    public Vector2 targetPosition { get; set; }
    public Vector2 targetScale { get; set; }
    public bool IsAppearing { get; private set; }

    public event EventHandler ObjectHasAppeared = delegate {};

    public void Appear()
    {
        IsAppearing = true;
        transform.localScale = new Vector3(0, 0, transform.localScale.z);
        movementScript.MoveFinished += OnMoveFinished;
        movementScript.Move(targetPosition, targetScale);
    }

    private void OnMoveFinished(object sender, EventArgs e)
    {
        movementScript.MoveFinished -= OnMoveFinished;
        IsAppearing = false;
        ObjectHasAppeared(this, EventArgs.Empty);
    }
}
