/*
 * Finds destinations by testing every board square against the moving piece's rule object, chosen
 * by type from pieceMoves; SetPieceMove can replace these. A square passes when it is not the
 * start, its occupant allows landing, isValidMove accepts the shape and every intermediate square
 * is empty. Results are chess notation in row order. The list is empty when there is no piece, the
 * type is unmapped or nothing passes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the moves a board piece may make by its type's move rules: passed squares empty, the target
/// square empty, an opponent piece or a Target/ForbiddenTarget marker. A king may still be left in check.
/// </summary>
public class chess_move_validator : MonoBehaviour
{
    [SerializeField] private board_2D_service boardService;

    private Dictionary<chess_piece.Types, abstract_piece_move> pieceMoves = new Dictionary<chess_piece.Types, abstract_piece_move>
    {
        { chess_piece.Types.King, new king_move() },
        { chess_piece.Types.Queen, new queen_move() },
        { chess_piece.Types.Rook, new rook_move() },
        { chess_piece.Types.Bishop, new bishop_move() },
        { chess_piece.Types.Knight, new knight_move() },
        { chess_piece.Types.Pawn, new pawn_move() },
    };

    public void SetPieceMove(chess_piece.Types type, abstract_piece_move move)
    {
        this.pieceMoves[type] = move;
    }

    public List<string> GetPossibleMoves(board_2D_position position)
    {
        List<string> result = new List<string>();
        chess_piece piece = this.boardService.GetChessPieceAt(position);
        abstract_piece_move move;
        if (piece == null || !this.pieceMoves.TryGetValue(piece.type, out move)) return result;

        for (uint y = 0; y < this.boardService.Height; y++)
        {
            for (uint x = 0; x < this.boardService.Width; x++)
            {
                board_2D_position to = new board_2D_position(x, y);
                chess_piece target = this.boardService.GetChessPieceAt(to);
                // A square without a piece counts only if no object stands there at all. An
                // own-colour piece blocks, unless it is a Target or ForbiddenTarget, which can be
                // landed on whatever its colour.
                bool free = target == null ? this.boardService.GetBoardObjectAt(to) == null
                    : target.color != piece.color || target.type == chess_piece.Types.Target || target.type == chess_piece.Types.ForbiddenTarget;
                if (!free || (x == position.X && y == position.Y) || !move.isValidMove(position, to, piece, target)) continue;

                // Shapes with no intermediate squares, such as a knight's jump, give an empty
                // list, which TrueForAll accepts.
                if (move.getIntermediatePositions(position, to, piece).TrueForAll(p => this.boardService.GetBoardObjectAt(p) == null))
                {
                    result.Add(to.PosInChessNotation);
                }
            }
        }
        return result;
    }
}
