using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class activity_50_move_supplier : PositionsSupplier 
{
	[SerializeField]
	private board_2D_service boardService;
	[SerializeField]
	private chess_move_validator moveValidator;

	/// <summary>
	/// Returns at most one position: a capture of a Target first, then a two-square advance, then
	/// the first valid move.
	/// </summary>
	public override List<string> GetPositions ()
	{
		var pawn = boardService.FindAllPieces(chess_piece.Types.Pawn).FirstOrDefault();
		// Empty when there is no pawn or the pawn has no valid moves.
		if(pawn == null)
			return new List<string>(); //no pawns? Are You Kidding Me?		

		var pawnPos = new board_2D_position(pawn.position);
		List<string> validMoves = moveValidator.GetPossibleMoves(pawnPos);

		if(validMoves.Count() == 0)
			return new List<string>(); //no more moves available for pawn, move complete.

		// if any target available take it and stom
		string targetMove = validMoves.FirstOrDefault(m =>
		{
			var piece = boardService.GetChessPieceAt(m);
			return piece != null && piece.type == chess_piece.Types.Target; 
		});
		if(targetMove != null)
			return new List<string> { targetMove };

		// if on start position then take a 2 square move if possible
		string twoSquaresMove = validMoves.FirstOrDefault(m =>
		{
			var move = new board_2D_position(m);
			// A row difference of 2, e.g. Y 1 to Y 3.
			return Mathf.Abs((int)move.Y - (int)pawnPos.Y) == 2;
		});
		if(twoSquaresMove != null)
			return new List<string> { twoSquaresMove };

		// else take the first available move;
		return new List<string> { validMoves.First() };
	}
}
