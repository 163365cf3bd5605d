/// <summary>
/// Knight: two squares one way and one the other, jumping over pieces.
/// </summary>
public class knight_move : abstract_piece_move
{
    public override bool isValidMove(board_2D_position from, board_2D_position to, chess_piece piece, chess_piece target)
    {
        return Dx(from, to) * Dy(from, to) == 2;
    }
}
