/// <summary>
/// Relations between board squares.
/// </summary>
public static class BoardCoordinatesService
{
    // Neighbouring squares, diagonals included; a square does not adjoin itself.
    public static bool IsAdjoining(board_2D_position a, board_2D_position b)
    {
        int dx = System.Math.Abs((int)a.X - (int)b.X);
        int dy = System.Math.Abs((int)a.Y - (int)b.Y);
        return dx <= 1 && dy <= 1 && dx + dy > 0;
    }
}
