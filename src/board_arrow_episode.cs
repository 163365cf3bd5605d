/*
 * An episode step that changes the arrows of a board_2D_arrows_service once in Start and then
 * finishes at once. Add creates one arrow from its prefab at a square and can first remove earlier
 * arrows. RemoveAll clears all arrows. addToGameObject builds a configured instance from code.
 */
using UnityEngine;

/// <summary>
/// Episode step that adds an arrow at a square or removes every arrow, then finishes.
/// </summary>
public class board_arrow_episode : AbstractEpisode
{
    public enum Mode
    {
        Add, RemoveAll
    }

    [SerializeField] private board_2D_arrows_service arrowService;
    [SerializeField] private Mode mode;
    [SerializeField] private Directions direction;
    [SerializeField] private string position;
    [SerializeField] private GameObject arrowPrefab;
    [SerializeField] private bool removePrevious;

    // ---

    public static board_arrow_episode addToGameObject(GameObject gameObject,
                                                      board_2D_arrows_service arrowService,
                                                      Mode mode,
                                                      Directions direction,
                                                      string position,
                                                      GameObject arrowPrefab,
                                                      bool removePrevious)
    {
        board_arrow_episode episode = gameObject.AddComponent<board_arrow_episode>();
        episode.arrowService = arrowService;
        episode.mode = mode;
        episode.direction = direction;
        episode.position = position;
        episode.arrowPrefab = arrowPrefab;
        episode.removePrevious = removePrevious;
        // A disabled MonoBehaviour gets no Start until it is enabled, so the step acts only when
        // it is switched on.
        episode.enabled = false;

        return episode;
    }

    // ---

    private void Start()
    {
        // Clearing runs before adding, so with removePrevious the new arrow is the only one left.
        if (this.removePrevious || this.mode == Mode.RemoveAll)
        {
            this.arrowService.RemoveAllArrows();
        }

        if (this.mode == Mode.Add)
        {
            this.arrowService.CreateArrow(this.position, this.direction, this.arrowPrefab);
        }

        // Both modes finish in the same frame as Start.
        this.FinishEpisode();
    }
}
