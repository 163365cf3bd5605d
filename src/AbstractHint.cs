using UnityEngine;

/// <summary>
/// A hint turned on by Enable and off by Disable (or by itself delayToDisable seconds after it
/// reports IsFinished). It runs OnUpdate every frame while on and not finished.
/// </summary>
public abstract class AbstractHint : MonoBehaviour
{
    [SerializeField] protected float delayToDisable;

    public bool IsFinished { get; protected set; }

    private float timeSinceFinished;

    // ---

    public void Enable()
    {
        this.IsFinished = false;
        this.timeSinceFinished = 0.0f;
        this.enabled = true;
        this.OnEnabled();
    }

    public void Disable()
    {
        // A hint that is already off (e.g. it turned itself off) is left as it is.
        if (!this.enabled)
        {
            return;
        }

        this.enabled = false;
        this.OnDisabled();
    }

    // ---

    protected virtual void OnEnabled()
    {
    }

    protected virtual void OnDisabled()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    // ---

    protected void Update()
    {
        if (!this.IsFinished)
        {
            this.OnUpdate();
        }

        if (this.IsFinished)
        {
            this.timeSinceFinished += Time.deltaTime;
            if (this.timeSinceFinished >= this.delayToDisable)
            {
                this.Disable();
            }
        }
    }
}
