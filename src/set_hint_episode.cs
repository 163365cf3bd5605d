using UnityEngine;

/// <summary>
/// Episode step that turns on its hints (turning off the ones set before), or with no hints just
/// turns off the ones set before, then finishes.
/// </summary>
public class set_hint_episode : AbstractEpisode
{
    [SerializeField] private AbstractHint[] hints;

    private static AbstractHint[] currentHints = new AbstractHint[0];

    // ---

    public static set_hint_episode AddSetHintsToGameObject(GameObject gameObject, AbstractHint[] hints)
    {
        set_hint_episode episode = gameObject.AddComponent<set_hint_episode>();
        episode.hints = hints;
        episode.enabled = false;

        return episode;
    }

    public static set_hint_episode AddClearHintsToGameObject(GameObject gameObject)
    {
        return AddSetHintsToGameObject(gameObject, new AbstractHint[0]);
    }

    // ---

    private void Start()
    {
        foreach (AbstractHint hint in currentHints)
        {
            // Hints of an unloaded scene are gone.
            if (hint)
            {
                hint.Disable();
            }
        }

        currentHints = this.hints;
        foreach (AbstractHint hint in currentHints)
        {
            hint.Enable();
        }

        this.FinishEpisode();
    }
}
