using System;
using UnityEngine;

/// <summary>
/// The object leaves as if shot: it flies to targetPosition while shrinking to targetScale,
/// moved by movementScript.
/// </summary>
public class disappearance_of_game_object_from_scene_by_shot : MonoBehaviour, IDisappearanceOfGameObjectFromScene
{
    public object_movement_script movementScript;

    public Vector2 targetPosition { get; set; }
    public Vector2 targetScale { get; set; }
    public bool IsDisappearing { get; private set; }

    public event EventHandler ObjectHasDisappeared = delegate {};

    public void Disappear()
    {
        IsDisappearing = true;
        movementScript.MoveFinished += OnMoveFinished;
        movementScript.Move(targetPosition, targetScale);
    }

    private void OnMoveFinished(object sender, EventArgs e)
    {
        movementScript.MoveFinished -= OnMoveFinished;
        IsDisappearing = false;
        ObjectHasDisappeared(this, EventArgs.Empty);
    }
}
