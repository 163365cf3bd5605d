/*
 * Moves the object on the configured square to a cell off the board when the episode starts, and
 * finishes the episode when that move completes. Subscribing before the move starts means the
 * completion event cannot be missed, and unsubscribing in the handler makes the episode finish
 * only once.
 */
using UnityEngine; //MonoBehaviour

public class move_outside_board_episode : AbstractEpisode {
    [SerializeField] private board_2D_objects_service objectsService;
    [SerializeField] private string from;
    [SerializeField] private int toX, toY;
	
	void Start () {
		objectsService.MoveCompleted += HandleMoveCompleted;
        objectsService.MoveObjectOutsideBoard(new board_2D_position(from), toX, toY);
	}

	private void HandleMoveCompleted(object sender, System.EventArgs e) {
		objectsService.MoveCompleted -= HandleMoveCompleted;
        FinishEpisode();
	}
}
