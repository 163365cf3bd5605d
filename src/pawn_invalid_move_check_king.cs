/*
 * Picks the explanation sound for a rejected pawn move from an ordered list of checks run by the
 * abstract handler base. A move that matches none of the checks gets the default sound. The check
 * rejection is read from the reason the move service set. The other checks classify the move's
 * direction with the base's IsMoveInDirections and CheckMove helpers, where N is treated as
 * forward and S as backward. When specialForwardMoveCheck is set, two checks on forward distance
 * are added after the direction checks.
 */
using System.Collections.Generic;

public class pawn_invalid_move_check_king : abstract_invalid_move_handler
{
    [UnityEngine.SerializeField]
    private board_2D_service boardService;

    [UnityEngine.SerializeField]
    private chess_move_validator validator;

    [UnityEngine.SerializeField]
    private bool specialForwardMoveCheck;

    override protected List<Checker> CreateCheckers()
    {
        var checkers = new List<Checker> { //порядок вызова обработчиков задается здесь
            new Checker(IsKingInDanger, "incorrect_moving_king2", null), //указанный ход подставит короля под шах
            new Checker(IsMoveToSide, "incorrect_moving_pawn1", null),
            new Checker(IsBackwardsMove, "incorrect_moving_pawn2", null),
            new Checker(IsDiagonalMove, "incorrect_moving_pawn3", null),
        };
        if(specialForwardMoveCheck)
        {
            checkers.Add(new Checker(IsMoveForwardMoreThan2AtStartPosition, "incorrect_moving_pawn6", null));
            checkers.Add(new Checker(IsMoveForwardMoreThan1, "incorrect_moving_pawn7", null));
        }
        return checkers;
    }

    override protected chess_piece.Types GetPieceType()
    {
        return chess_piece.Types.Pawn;
    }

    override protected string GetDefaultSound()
    {
        return "incorrect_moving_pawn4";
    }

    protected bool IsKingInDanger(move_pieces_service.MoveEventArgs e)
    {
        // Uses the reason the move service already recorded instead of replaying the move on the
        // board.
        return e.ReasonRejected == move_pieces_service.MoveEventArgs.RejectReason.IN_CHECK;
    }

    protected bool IsMoveToSide(move_pieces_service.MoveEventArgs e)
    {
        return IsMoveInDirections(e, new[] { Directions.E, Directions.W });
    }

    protected bool IsBackwardsMove(move_pieces_service.MoveEventArgs e)
    {
        return IsMoveInDirections(e, new[] { Directions.S });
    }

    protected bool IsDiagonalMove(move_pieces_service.MoveEventArgs e)
    {
        return IsMoveInDirections(e, new[] { Directions.NE, Directions.NW, Directions.SE, Directions.SW });
    }

    protected bool IsMoveForwardMoreThan1(move_pieces_service.MoveEventArgs e)
    {
        return IsMoveForwardMoreThanX(e, 1);
    }

    /// <summary>
    /// From the start square a two-square advance is allowed, so only distances above 2 are flagged
    /// here. Off the start square this returns false and leaves the distance to
    /// IsMoveForwardMoreThan1, which is checked after it.
    /// </summary>
    protected bool IsMoveForwardMoreThan2AtStartPosition(move_pieces_service.MoveEventArgs e)
    {
        var result = pawn_move.IsStartPosition(e.From, e.Piece.color);
        return result ? IsMoveForwardMoreThanX(e, 2) : false;
    }

    protected bool IsMoveForwardMoreThanX(move_pieces_service.MoveEventArgs e, int x)
    {
        // The predicate receives the distance that CheckMove measures for a move in direction N.
        // For example, with x=1 a two-square advance returns true.
        return CheckMove(e, Directions.N, (distance) => { return distance > x; });
    }

    /// <summary>
    /// Returns true only for a one-square forward move made from the pawn's start square.
    /// </summary>
    protected bool IsMoveOnOneSquareAtFirstMove(move_pieces_service.MoveEventArgs e)
    {
        if (pawn_move.IsStartPosition(e.From, e.Piece.color))
        {
            bool res = CheckMove(e, Directions.N, (distance) => { return distance == 1; });
            return res;
        }

        return false;
    }
}
