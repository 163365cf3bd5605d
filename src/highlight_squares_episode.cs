/*
 * Episode step that changes the square highlights once and finishes at once. When its Start runs,
 * it clears every sprite highlight if clearBefore is set or the mode is Clear. Then, in Several
 * mode, it hands the positions list and highlightPrefab to the highlight service.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Episode step that highlights several squares with a sprite or clears every square highlight,
/// then finishes.
/// </summary>
public class highlight_squares_episode : AbstractEpisode
{
    public enum Mode
    {
        Several, Clear
    }

    [SerializeField] private board_2D_sprite_highlights_service highlightService;
    [SerializeField] private Mode mode;
    [SerializeField] private GameObject highlightPrefab;
    [SerializeField] private bool clearBefore;
    [SerializeField] private List<string> positions;

    // ---

    // initialPosition and finalPosition belong to modes this project does not use.
    public static highlight_squares_episode addToGameObject(GameObject gameObject,
                                                            board_2D_sprite_highlights_service highlightService,
                                                            Mode mode,
                                                            string initialPosition,
                                                            string finalPosition,
                                                            GameObject highlightPrefab,
                                                            bool clearBefore,
                                                            List<string> positions)
    {
        highlight_squares_episode episode = gameObject.AddComponent<highlight_squares_episode>();
        episode.highlightService = highlightService;
        episode.mode = mode;
        episode.highlightPrefab = highlightPrefab;
        episode.clearBefore = clearBefore;
        episode.positions = positions;
        // Unity runs Start only once a component is enabled, so the built step stays idle until
        // Coroutines.ProcessEpisode enables it in its turn.
        episode.enabled = false;

        return episode;
    }

    // ---

    private void Start()
    {
        // Clear mode ignores clearBefore and positions, while Several with clearBefore false adds
        // to the highlights already shown.
        if (this.clearBefore || this.mode == Mode.Clear)
        {
            this.highlightService.RemoveSpriteHighlightForAllSquares();
        }

        if (this.mode == Mode.Several)
        {
            this.highlightService.HighlightSquaresWithSpritesByPositionsInChessNotation(this.positions, this.highlightPrefab);
        }

        // Nothing is awaited, so the step finishes in the same frame it starts.
        this.FinishEpisode();
    }
}
