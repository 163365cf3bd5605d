/*
 * Blinks an object while it is highlighted. Update counts time, and every period seconds it either
 * hides each renderer now enabled in its hierarchy and remembers them, or shows the remembered
 * ones again.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Highlights an object by blinking: while highlighted, its renderers hide and show every period
/// seconds.
/// </summary>
public class highlight_via_blink : MonoBehaviour, IGameObjectHighlight
{
    [SerializeField]
    private float period = 0.3f;

    private bool highlighted;
    private float elapsedTime;
    /// <summary>
    /// Non-empty while the object is in the hidden half of the blink; RemoveHighlight empties it by
    /// showing them.
    /// </summary>
    private List<Renderer> hiddenRenderers = new List<Renderer>();

    public static highlight_via_blink AddToGameObject(GameObject gameObject, float period)
    {
        highlight_via_blink blink = gameObject.AddComponent<highlight_via_blink>();
        blink.period = period;
        return blink;
    }

    public bool IsGameObjectHighlighted()
    {
        return highlighted;
    }

    public void Highlight()
    {
        highlighted = true;
    }

    public void RemoveHighlight()
    {
        highlighted = false;
        // Resetting the timer makes the next Highlight start with a full shown period.
        elapsedTime = 0;
        ShowHiddenRenderers();
    }

    void Update()
    {
        if (!highlighted)
            return;

        elapsedTime += Time.deltaTime;
        if (elapsedTime < period)
            return;
        // Subtracting keeps the overshoot, so with period 0.3 and 0.35 elapsed, 0.05 carries
        // toward the next switch.
        elapsedTime -= period;

        if (hiddenRenderers.Count > 0)
        {
            ShowHiddenRenderers();
        }
        else
        {
            // Only the renderers shown now are hidden, so the blink never shows one hidden by others.
            hiddenRenderers = GetComponentsInChildren<Renderer>().Where(r => r.enabled).ToList();
            foreach (Renderer renderer in hiddenRenderers)
                renderer.enabled = false;
        }
    }

    private void ShowHiddenRenderers()
    {
        foreach (Renderer renderer in hiddenRenderers)
        {
            // A renderer destroyed while hidden is skipped.
            if (renderer != null)
                renderer.enabled = true;
        }
        hiddenRenderers.Clear();
    }
}
