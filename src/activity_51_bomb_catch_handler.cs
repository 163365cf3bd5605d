/*
 * When a move captures a forbidden-target piece, pauses the activity, places a bomb there,
 * flickers a square highlight for a second, blows the pawns apart, then restarts the mini-game
 * with targets and resumes. These steps run in order inside one coroutine, each waiting for the
 * previous one to end.
 */
using System.Collections;
using UnityEngine;

public class activity_51_bomb_catch_handler : MonoBehaviour 
{
	[SerializeField]
	private board_2D_service boardService;
	[SerializeField]
	private board_2D_objects_service boardObjectsService;
	[SerializeField]
	private board_2D_sprite_highlights_service highlightService;
	[SerializeField]
	private expected_targets_episode activity;
	[SerializeField]
	private Bomb bombPrefab;
	[SerializeField]
	private GameObject squareHighlightPrefab;
	
	void Start ()
	{
		boardObjectsService.PieceCaptured += HandlePieceCaptured;
	}
	
	void HandlePieceCaptured (object sender, board_2D_objects_service.MoveEventArgs e)
	{
		if (IsMoveToBomb(e))
		{
			activity.PauseGame();
			StartCoroutine (process (e));
		}
	}

	private IEnumerator process(board_2D_objects_service.MoveEventArgs e)
	{
		// The bomb prefab's position acts as an offset from the captured piece.
		var bomb = Instantiate(bombPrefab, e.CapturedPiece.transform.position + bombPrefab.transform.position, 
			e.CapturedPiece.transform.rotation) as Bomb;;
		yield return StartCoroutine(FlickerSquare (e.To));
		yield return StartCoroutine(Explosion (bomb, e.To));
		activity.RestartMiniGameWithTargets ();
		activity.ResumeGame();
	}

	private IEnumerator FlickerSquare(board_2D_position position)
	{	
		highlightService.HighlightSquareWithSpriteByPositionInChessNotation(position.PosInChessNotation, squareHighlightPrefab);
		yield return new WaitForSeconds(1);
		highlightService.RemoveSpriteHighlightForSquareByPositionInChessNotation(position.PosInChessNotation);
	}

	private IEnumerator Explosion(Bomb bomb, board_2D_position position)
	{
		var pawns = boardService.FindAllPiecesObjects(chess_piece.Types.Pawn);

		foreach (var pawn in pawns)
		{
			// Bomb.Explode only pushes colliders that have a rigidbody, so every pawn gets one;
			// zero gravity keeps them from falling and the small mass makes the push strong.
			var pawnRigidbodyScript = pawn.AddComponent<Rigidbody2D>();
			pawnRigidbodyScript.gravityScale = 0;
			pawnRigidbodyScript.mass = 0.1f;
		}

		// The piece now standing on the bomb square is destroyed rather than thrown.
		var pawnAtBomb = boardService.GetBoardObjectAt(position);

		Destroy(pawnAtBomb);

		bomb.Explode();

		yield return new WaitForSeconds(2);
	}

	private bool IsMoveToBomb(board_2D_objects_service.MoveEventArgs e)
	{		
		if(e.CapturedPiece == null)
			return false;

		chess_piece piece = e.CapturedPiece.GetComponent<chess_piece> ();
		if(piece != null && piece.type == chess_piece.Types.ForbiddenTarget)
			return true;
		else
			return false;
	}
}
