/*
 * Decides check by brute force: it finds the side's king and asks the validator for the moves of
 * every opposing piece. It returns true as soon as one of those lists contains the king's square.
 * With no king, the answer is false.
 */
using System.Collections.Generic;

/// <summary>
/// Whether a side's king stands on a square an opponent piece may move to.
/// </summary>
public static class check_in_check
{
    public static bool kingInCheck(board_2D_service board, bool white, chess_move_validator validator)
    {
        chess_piece.Colors color = white ? chess_piece.Colors.White : chess_piece.Colors.Black;
        // If a colour has more than one king, only the first in row order is tested.
        ExpectedChessPiece king = board.FindAllPieces(chess_piece.Types.King).Find(k => k.color == color);
        if (king == null) return false;

        for (uint y = 0; y < board.Height; y++)
        {
            for (uint x = 0; x < board.Width; x++)
            {
                board_2D_position position = new board_2D_position(x, y);
                chess_piece piece = board.GetChessPieceAt(position);
                // The king's square is matched by notation string, the format GetPossibleMoves
                // returns.
                if (piece != null && piece.color != color && validator.GetPossibleMoves(position).Contains(king.position)) return true;
            }
        }
        return false;
    }
}
