/// <summary>
/// King: one square in any direction.
/// </summary>
public class king_move : abstract_piece_move
{
    public override bool isValidMove(board_2D_position from, board_2D_position to, chess_piece piece, chess_piece target)
    {
        return BoardCoordinatesService.IsAdjoining(from, to);
    }
}
