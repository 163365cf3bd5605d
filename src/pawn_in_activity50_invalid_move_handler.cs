/*
 * A pawn invalid-move handler for activity 50 that swaps in a pawn move with no intermediate
 * squares and checks a longer list of pawn errors, including a one-square first move.
 */
using UnityEngine;
using System.Collections.Generic;

public class pawn_in_activity50_invalid_move_handler : pawn_invalid_move_handler
{
	[SerializeField]
	private chess_move_validator moveValidator;

	class PawnMoveForActivity50 : pawn_move
	{
		/// <summary>
		/// Reports no squares between the start and the end of a pawn move.
		/// </summary>
		public override List<board_2D_position> getIntermediatePositions (board_2D_position from, board_2D_position to, chess_piece piece)
		{
			return new List<board_2D_position>();
		}
	}

	protected override void Start ()
	{
		base.Start ();
		moveValidator.SetPieceMove (chess_piece.Types.Pawn, new PawnMoveForActivity50 ());
	}

	/// <summary>
	/// Reuses the base checks with different sound names; for example, a diagonal move uses
	/// incorrect_moving_pawn10 instead of incorrect_moving_pawn3.
	/// </summary>
	protected override List<Checker> CreateCheckers ()
	{
		return new List<Checker>
		{
			new Checker(IsMoveOnOneSquareAtFirstMove, "incorrect_moving_pawn9"),
			new Checker(IsMoveToSide, "incorrect_moving_pawn1"),
			new Checker(IsBackwardsMove, "incorrect_moving_pawn2"),
			new Checker(IsDiagonalMove, "incorrect_moving_pawn10"),
			new Checker(IsMoveForwardMoreThan2AtStartPosition, "incorrect_moving_pawn6"),
			new Checker(IsMoveForwardMoreThan1, "incorrect_moving_pawn7")

		};
	}
	
}
