using System;
using UnityEngine;

/// <summary>
/// Moves and scales its object evenly to a target in moveDuration seconds.
/// </summary>
public class object_movement_script : MonoBehaviour
{
    public float moveDuration;

    public event EventHandler MoveFinished = delegate {};

    private bool moving;
    private float elapsedTime;
    private Vector3 startPosition;
    private Vector3 startScale;
    private Vector3 targetPosition;
    private Vector3 targetScale;

    /// <summary>
    /// Starts the move from the current position and scale; z of both stays.
    /// </summary>
    public void Move(Vector2 targetPosition, Vector2 targetScale)
    {
        startPosition = transform.position;
        startScale = transform.localScale;
        this.targetPosition = new Vector3(targetPosition.x, targetPosition.y, startPosition.z);
        this.targetScale = new Vector3(targetScale.x, targetScale.y, startScale.z);
        elapsedTime = 0;
        moving = true;
    }

    void Update()
    {
        if (!moving)
            return;

        elapsedTime += Time.deltaTime;
        float t = Mathf.Clamp01(elapsedTime / moveDuration);
        transform.position = Vector3.Lerp(startPosition, targetPosition, t);
        transform.localScale = Vector3.Lerp(startScale, targetScale, t);
        if (t >= 1f)
        {
            moving = false;
            MoveFinished(this, EventArgs.Empty);
        }
    }
}
