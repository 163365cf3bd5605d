/// <summary>
/// Rook: any distance along a row or column.
/// </summary>
public class rook_move : abstract_piece_move
{
    public override bool isValidMove(board_2D_position from, board_2D_position to, chess_piece piece, chess_piece target)
    {
        return Dx(from, to) == 0 || Dy(from, to) == 0;
    }
}
