using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The computer player: an alpha-beta search, depth half-moves deep, over the moves chess_move_validator
/// gives for the pieces of board_2D_service (a move leaving the own king in check is dropped).
/// PawnGroup rules (pawns against a queen; state names see the pawns as white, the queen as black):
/// a move taking a queen (CHECK_TO_BLACK) or bringing a pawn to its last row (MATE_TO_BLACK) wins at
/// once, a side without moves loses (MATE_TO_WHITE when it has no pieces left).
/// Soccer rules: a pawn reaching its last row scores a goal (SOCCER_PROMOTE); when the side to move has
/// no moves, the side with more goals wins.
/// </summary>
public class ChessMoveDecisionMaker : MonoBehaviour
{
    public enum Rules
    {
        PawnGroup, Soccer
    }

    [SerializeField] private board_2D_service boardService;
    [SerializeField] private chess_move_validator moveValidator;
    [SerializeField] private Rules rules = Rules.PawnGroup;
    // Half-moves searched: 1 easy, 2 medium, 3 hard.
    [SerializeField] private int depth = 2;

    private const float WIN = 10000f;

    private class Move
    {
        public board_2D_position from, to;
        public chess_piece piece, target;
    }

    // ---

    public ChessMoveDecision getNextMove(bool white)
    {
        ChessMoveDecision decision = new ChessMoveDecision();
        List<Move> moves = this.legalMoves(white);
        if (moves.Count == 0)
        {
            decision.noMoves = true;
            if (this.rules == Rules.PawnGroup && this.piecesOf(white).Count == 0)
            {
                decision.gameState = ChessMoveDecision.GameState.MATE_TO_WHITE;
            }
            return decision;
        }

        // Shuffled, so that equally good moves are picked at random.
        for (int i = moves.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            Move swap = moves[i];
            moves[i] = moves[j];
            moves[j] = swap;
        }

        Move chosen = this.rules == Rules.PawnGroup ? moves.Find(this.winsAtOnce) : null;
        bool firstMove = this.rules == Rules.Soccer ? soccer_move_search.firstMove : pawn_group_move.firstMove;
        if (chosen == null)
        {
            chosen = firstMove ? moves[0] : this.best(moves, white);
        }

        decision.fromPosition = chosen.from.PosInChessNotation;
        decision.toPosition = chosen.to.PosInChessNotation;
        if (this.promotes(chosen))
        {
            decision.gameState = this.rules == Rules.Soccer ? ChessMoveDecision.GameState.SOCCER_PROMOTE : ChessMoveDecision.GameState.MATE_TO_BLACK;
            decision.soccerPromotedPawnY = white ? -1 : 8;
        }
        else if (this.winsAtOnce(chosen))
        {
            decision.gameState = ChessMoveDecision.GameState.CHECK_TO_BLACK;
        }
        return decision;
    }

    // ---

    private Move best(List<Move> moves, bool white)
    {
        Move bestMove = null;
        float bestValue = -2 * WIN;
        foreach (Move move in this.ordered(moves))
        {
            float value = this.value(move, white, this.depth - 1, bestValue, 2 * WIN, 0);
            if (bestMove == null || value > bestValue)
            {
                bestMove = move;
                bestValue = value;
            }
        }
        return bestMove;
    }

    // Value of a move for its side; goals: white's goals minus black's scored inside the search.
    private float value(Move move, bool white, int depth, float alpha, float beta, int goals)
    {
        if (this.rules == Rules.PawnGroup && this.winsAtOnce(move))
        {
            return WIN + depth;
        }
        if (this.promotes(move))
        {
            goals += white ? 1 : -1;
        }

        this.boardService.MakeMove(move.from, move.to);
        float result = -this.search(!white, depth, -beta, -alpha, goals);
        this.boardService.TakeBack();
        return result;
    }

    // Value of the position for the side to move.
    private float search(bool white, int depth, float alpha, float beta, int goals)
    {
        if (depth <= 0)
        {
            return this.evaluate(white, goals);
        }

        List<Move> moves = this.legalMoves(white);
        if (moves.Count == 0)
        {
            if (this.rules == Rules.PawnGroup) return -WIN - depth;
            int difference = (soccer_move_search.goals_difference + goals) * (white ? 1 : -1);
            return difference > 0 ? WIN + depth : difference < 0 ? -WIN - depth : 0;
        }

        foreach (Move move in this.ordered(moves))
        {
            alpha = Mathf.Max(alpha, this.value(move, white, depth - 1, alpha, beta, goals));
            if (alpha >= beta) break;
        }
        return alpha;
    }

    // Material plus pawn advance (and goals in soccer), for the side to move.
    private float evaluate(bool white, int goals)
    {
        float score = this.rules == Rules.Soccer ? (soccer_move_search.goals_difference + goals) * 5f : 0f;
        foreach (board_2D_position position in this.piecesOf(true).Concat(this.piecesOf(false)))
        {
            chess_piece piece = this.boardService.GetChessPieceAt(position);
            bool isWhite = piece.color == chess_piece.Colors.White;
            float value = 0;
            switch (piece.type)
            {
                case chess_piece.Types.Queen: value = 9; break;
                case chess_piece.Types.Rook: value = 5; break;
                case chess_piece.Types.Bishop:
                case chess_piece.Types.Knight: value = 3; break;
                case chess_piece.Types.Pawn:
                    int advance = isWhite ? 7 - (int)position.Y : (int)position.Y;
                    // A pawn on its last row has scored and leaves the board.
                    value = advance == 7 ? 0 : 1 + advance * advance * 0.03f;
                    break;
            }
            score += isWhite ? value : -value;
        }
        return white ? score : -score;
    }

    // ---

    private List<board_2D_position> piecesOf(bool white)
    {
        List<board_2D_position> result = new List<board_2D_position>();
        for (uint y = 0; y < this.boardService.Height; y++)
        {
            for (uint x = 0; x < this.boardService.Width; x++)
            {
                board_2D_position position = new board_2D_position(x, y);
                chess_piece piece = this.boardService.GetChessPieceAt(position);
                if (piece != null && piece.color == (white ? chess_piece.Colors.White : chess_piece.Colors.Black)
                    && piece.type != chess_piece.Types.Target && piece.type != chess_piece.Types.ForbiddenTarget)
                {
                    result.Add(position);
                }
            }
        }
        return result;
    }

    private List<Move> legalMoves(bool white)
    {
        List<Move> result = new List<Move>();
        bool hasKing = false;
        foreach (board_2D_position from in this.piecesOf(white))
        {
            chess_piece piece = this.boardService.GetChessPieceAt(from);
            hasKing |= piece.type == chess_piece.Types.King;
            foreach (string position in this.moveValidator.GetPossibleMoves(from))
            {
                board_2D_position to = new board_2D_position(position);
                result.Add(new Move { from = from, to = to, piece = piece, target = this.boardService.GetChessPieceAt(to) });
            }
        }

        if (hasKing)
        {
            result.RemoveAll(move =>
            {
                this.boardService.MakeMove(move.from, move.to);
                bool inCheck = check_in_check.kingInCheck(this.boardService, white, this.moveValidator);
                this.boardService.TakeBack();
                return inCheck;
            });
        }
        return result;
    }

    // Captures and pawns reaching their last row first, which lets alpha-beta cut more.
    private IEnumerable<Move> ordered(List<Move> moves)
    {
        return moves.OrderBy(move => move.target != null || this.promotes(move) ? 0 : 1);
    }

    private bool promotes(Move move)
    {
        return move.piece.type == chess_piece.Types.Pawn && move.to.Y == (move.piece.color == chess_piece.Colors.White ? 0u : 7u);
    }

    private bool winsAtOnce(Move move)
    {
        return move.target != null && move.target.type == chess_piece.Types.Queen || this.rules == Rules.PawnGroup && this.promotes(move);
    }
}
