using System.Collections.Generic;

/// <summary>
/// How a piece type moves: the shape of a move and the squares it passes over (they must be empty).
/// </summary>
public abstract class abstract_piece_move
{
    // target is the piece standing on "to" (null when empty); the validator has already checked it may be taken.
    public abstract bool isValidMove(board_2D_position from, board_2D_position to, chess_piece piece, chess_piece target);

    // Squares strictly between from and to along a line, row or diagonal; none for other moves.
    public virtual List<board_2D_position> getIntermediatePositions(board_2D_position from, board_2D_position to, chess_piece piece)
    {
        List<board_2D_position> result = new List<board_2D_position>();
        int dx = (int)to.X - (int)from.X, dy = (int)to.Y - (int)from.Y;
        if (dx != 0 && dy != 0 && System.Math.Abs(dx) != System.Math.Abs(dy)) return result;

        int steps = System.Math.Max(System.Math.Abs(dx), System.Math.Abs(dy));
        for (int i = 1; i < steps; i++)
        {
            result.Add(new board_2D_position((uint)(from.X + System.Math.Sign(dx) * i), (uint)(from.Y + System.Math.Sign(dy) * i)));
        }
        return result;
    }

    protected static int Dx(board_2D_position from, board_2D_position to)
    {
        return System.Math.Abs((int)to.X - (int)from.X);
    }

    protected static int Dy(board_2D_position from, board_2D_position to)
    {
        return System.Math.Abs((int)to.Y - (int)from.Y);
    }
}
