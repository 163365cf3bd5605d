/// <summary>
/// A piece type and colour on a square given in chess notation.
/// </summary>
public class ExpectedChessPiece
{
    public chess_piece.Types type;
    public chess_piece.Colors color;
    public string position;

    public ExpectedChessPiece(chess_piece.Types type, chess_piece.Colors color, string position)
    {
        this.type = type;
        this.color = color;
        this.position = position;
    }
}
