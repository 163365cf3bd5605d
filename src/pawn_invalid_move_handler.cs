/*
 * Maps invalid pawn moves to sound names: each Checker pairs a test on the attempted move with a
 * sound, a flag adds the forward-distance tests, and a default sound name is also supplied. The
 * direction tests use helpers inherited from the base handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class pawn_invalid_move_handler : abstract_invalid_move_handler
{
	//special flag for activities like 60, where longer 2-squares move isn't allowed
	[SerializeField] 
	private bool specialForwardMoveCheck;

	protected override List<Checker> CreateCheckers ()
	{
		var list = new List<Checker>
		{
			new Checker(IsMoveToSide, "incorrect_moving_pawn1"),
			new Checker(IsBackwardsMove, "incorrect_moving_pawn2"),
			new Checker(IsDiagonalMove, "incorrect_moving_pawn3"),
		};
		if (specialForwardMoveCheck)
		{
			list.Add(new Checker(IsMoveForwardMoreThan2AtStartPosition, "incorrect_moving_pawn6"));
			list.Add(new Checker(IsMoveForwardMoreThan1, "incorrect_moving_pawn7"));
		}

		return list;
	}

	protected override chess_piece.Types GetPieceType ()
	{
		return chess_piece.Types.Pawn;
	}

	protected override string GetDefaultSound()
	{
		return "incorrect_moving_pawn4";
	}

	protected bool IsMoveToSide (move_pieces_service.MoveEventArgs e)
	{
		return IsMoveInDirections(e, Directions.E, Directions.W);
	}

	protected bool IsBackwardsMove (move_pieces_service.MoveEventArgs e)
	{
		return IsMoveInDirections(e, Directions.S);
	}

	protected bool IsDiagonalMove(move_pieces_service.MoveEventArgs e)
	{
		return IsMoveInDirections(e, Directions.NE, Directions.NW, Directions.SE, Directions.SW);
	}

	protected bool IsMoveForwardMoreThan1(move_pieces_service.MoveEventArgs e)
	{
		return IsMoveForwardMoreThanX(e, 1);
	}

	/// <summary>
	/// Applies only from the pawn's starting square, where two steps are allowed; for example, a
	/// three-square move there is flagged, while a three-square move elsewhere falls to
	/// IsMoveForwardMoreThan1.
	/// </summary>
	protected bool IsMoveForwardMoreThan2AtStartPosition(move_pieces_service.MoveEventArgs e)
	{
		if (pawn_move.IsStartPosition(e.From, e.Piece.color))
			return IsMoveForwardMoreThanX(e, 2);

		return false;
	}

	protected bool IsMoveForwardMoreThanX(move_pieces_service.MoveEventArgs e, int x)
	{
		return CheckMove(e, Directions.N, distance => distance > x);
	}

	/// <summary>
	/// Flags a one-square step from the start position even though chess allows it; the activity 50
	/// handler includes this check.
	/// </summary>
	protected bool IsMoveOnOneSquareAtFirstMove(move_pieces_service.MoveEventArgs e)
	{
		if (pawn_move.IsStartPosition(e.From, e.Piece.color))
		{
			var r = CheckMove(e, Directions.N, distance => distance == 1);
			return r;
		}
		return false;
	}
}
