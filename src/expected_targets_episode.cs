using UnityEngine;

/// <summary>
/// Mini-game step: the player's moves are on until every Target on the board has been taken. It can
/// be paused, resumed and restarted from its setup (e.g. after a ForbiddenTarget is taken).
/// </summary>
public class expected_targets_episode : AbstractEpisode
{
    [SerializeField] private board_2D_objects_service objectsService;
    [SerializeField] private move_pieces_service moveService;
    [SerializeField] private board_2D_setup_script setupScript;

    // ---

    private void Start()
    {
        this.objectsService.MoveCompleted += this.HandleMoveCompleted;
        this.moveService.enabled = true;
    }

    // ---

    private void HandleMoveCompleted(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        if (this.objectsService.boardService.FindAllPieces(chess_piece.Types.Target).Count > 0)
        {
            return;
        }

        this.objectsService.MoveCompleted -= this.HandleMoveCompleted;
        this.moveService.enabled = false;
        this.FinishEpisode();
    }

    // ---

    public void PauseGame()
    {
        this.moveService.enabled = false;
    }

    public void ResumeGame()
    {
        this.moveService.enabled = true;
    }

    public void RestartMiniGameWithTargets()
    {
        this.objectsService.boardService.SetupBoard(this.setupScript);
    }
}
