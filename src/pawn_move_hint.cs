/*
 * Shows a step-by-step hint for moving a pawn: on enable it picks a pawn and queues states, and
 * each update highlights squares and plays narration for the current state, advancing once the
 * narration ends. Sideways, backward and diagonal squares are marked invalid and the forward
 * square valid; an optional group explains the two-square move. Any move started on the board
 * disables the hint, and disabling clears the highlights and stops its own narration.
 */
using UnityEngine;
using System.Linq;

public class pawn_move_hint : AbstractHint
{
	private const string hint_moving_pawn1_1 = "hint_moving_pawn1_1";
	private const string hint_moving_pawn1_2 = "hint_moving_pawn1_2";
	private const string hint_moving_pawn2_1 = "hint_moving_pawn2_1";
	private const string hint_moving_pawn2_2 = "hint_moving_pawn2_2";
	private const string hint_moving_pawn3 = "hint_moving_pawn3";

	[SerializeField]
	private board_2D_service boardService;
	[SerializeField]
	private board_2D_sprite_highlights_service highlightService;
	[SerializeField]
	private visual_manager visualManager;
	[SerializeField]
	private GameObject validMoveHighlight;
	[SerializeField]
	private GameObject invalidMoveHighlight;
	[SerializeField]
	private board_2D_objects_service boardObjectsService;
	[SerializeField]
	private bool useOnlyPawnsOnStartPositions;
	[SerializeField]
	private bool highlightForward2Move;

	private ExpectedChessPiece pawn;
	private StateProcessor<States> stateProcessor = new StateProcessor<States>();
	
	private enum States
	{
		HighlightSides,
		HighlightBack,
		HighlightMove,
		Forward1,
		Forward2,
		LikeAJump
	}

	protected override void OnEnabled ()
	{
		// Rebuilt on every enable so that a hint shown again starts from its first state.
		stateProcessor = new StateProcessor<States>();
		stateProcessor.addStates (States.HighlightSides, States.HighlightBack, States.HighlightMove);
		if(highlightForward2Move)
			stateProcessor.addStates (States.Forward1, States.Forward2, States.LikeAJump);

		boardObjectsService.MoveStarted += HandleMoveStarted;		

		pawn = FindPawn ();
		// With no suitable pawn, for example none on a start square, the hint turns itself off.
		if (pawn == null)
		{
			Disable ();
		}
	}

	protected override void OnDisabled ()
	{
		boardObjectsService.MoveStarted -= HandleMoveStarted;
		highlightService.RemoveSpriteHighlightForAllSquares();

		// Stops playback only when one of this hint's own sounds is playing, so other audio keeps
		// running.
		if(visualManager.isPlaying(hint_moving_pawn1_1) || visualManager.isPlaying(hint_moving_pawn1_2) ||
		   visualManager.isPlaying(hint_moving_pawn2_1) || visualManager.isPlaying(hint_moving_pawn2_2) ||
		   visualManager.isPlaying(hint_moving_pawn3))
			visualManager.stop();
	}

	protected override void OnUpdate ()
	{
		base.OnUpdate ();

		switch (stateProcessor.stateName ()) { 
		case States.HighlightSides:
			if (stateProcessor.firstPass ())
			{
				HighlightSquare (Directions.E, invalidMoveHighlight);
				HighlightSquare (Directions.W, invalidMoveHighlight);
				visualManager.play(hint_moving_pawn1_1);
			}
			// firstPass makes the highlighting and narration happen once per state; the state
			// advances when narration is no longer playing.
			stateProcessor.nextState(!visualManager.isPlaying());
			break;
			
		case States.HighlightBack:
			if(stateProcessor.firstPass ())
			{
				HighlightSquare (Directions.S, invalidMoveHighlight);
				visualManager.play(hint_moving_pawn1_2);
			}
			stateProcessor.nextState(!visualManager.isPlaying());
			break;
			
		// Has no narration, so it advances right after drawing the highlights.
		case States.HighlightMove:
			HighlightSquare (Directions.N, validMoveHighlight);
			HighlightSquares (new Directions[] {Directions.SE, Directions.SW, Directions.NE, Directions.NW}, invalidMoveHighlight);
			stateProcessor.nextState(true);
			break;

		case States.Forward1:
			if(stateProcessor.firstPass ())
			{
				visualManager.play(hint_moving_pawn2_1);
			}
			stateProcessor.nextState(!visualManager.isPlaying());
			break;

		case States.Forward2:
			if(stateProcessor.firstPass ())
			{
				visualManager.play(hint_moving_pawn2_2);
				HighlightSquare (Directions.N, validMoveHighlight, 2);
			}
			stateProcessor.nextState(!visualManager.isPlaying());
			break;

		case States.LikeAJump:
			if(stateProcessor.firstPass ())
			{
				visualManager.play(hint_moving_pawn3);
			}
			stateProcessor.nextState(!visualManager.isPlaying());
			break;
		}
		stateProcessor.updateTime ();
		// Once every queued state has passed, the hint marks itself finished.
		if (stateProcessor.noStates ()) {
			IsFinished = true;
			return;
		}
	}

	/// <summary>
	/// Any move starting on the board ends the hint.
	/// </summary>
	void HandleMoveStarted (object sender, board_2D_objects_service.MoveEventArgs e)
	{
		Disable();
	}

	void HighlightSquare (Directions offsetDirection, GameObject prefab, int distance = 1)
	{
		// The pawn's color is passed along with the direction; nothing is highlighted when no
		// position comes back.
		var position = boardService.GetAdjoiningPosition(pawn.position, offsetDirection, pawn.color == chess_piece.Colors.Black, distance);

		if (position != null)
		{
			highlightService.HighlightSquareWithSpriteByPositionInChessNotation(position, prefab);
		}
	}

	void HighlightSquares (Directions[] directions, GameObject prefab)
	{
		foreach(var direction in directions)
		{
			HighlightSquare(direction, prefab);
		}
	}

	ExpectedChessPiece FindPawn ()
	{
		var pawns = boardService.FindAllPieces (chess_piece.Types.Pawn);

		if(useOnlyPawnsOnStartPositions)
		{
			// Limits the choice to pawns on their starting squares, where the two-square move
			// applies.
			var pawnsOnStartPositions = pawns.Where (p => pawn_move.IsStartPosition (p.position, p.color)).ToList ();
			return pawnsOnStartPositions.GetRandomItem();
		}
		else
		{
			return pawns.GetRandomItem ();
		}
	}
}
