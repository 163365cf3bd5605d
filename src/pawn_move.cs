/// <summary>
/// Pawn: one square forward (white towards row 0, black towards row 7), two from the start row,
/// onto empty squares only; takes one square diagonally forward.
/// </summary>
public class pawn_move : abstract_piece_move
{
    public static bool IsStartPosition(board_2D_position position, chess_piece.Colors color)
    {
        return position.Y == (color == chess_piece.Colors.White ? 6u : 1u);
    }

    public static bool IsStartPosition(string position, chess_piece.Colors color)
    {
        return IsStartPosition(new board_2D_position(position), color);
    }

    public override bool isValidMove(board_2D_position from, board_2D_position to, chess_piece piece, chess_piece target)
    {
        int forward = ((int)to.Y - (int)from.Y) * (piece.color == chess_piece.Colors.White ? -1 : 1);
        if (to.X == from.X)
        {
            return target == null && (forward == 1 || forward == 2 && IsStartPosition(from, piece.color));
        }
        return target != null && forward == 1 && Dx(from, to) == 1;
    }
}
