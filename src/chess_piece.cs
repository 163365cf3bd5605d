using UnityEngine;

/// <summary>
/// Type and colour of a board object. Target and ForbiddenTarget are lesson markers any piece may take.
/// </summary>
public class chess_piece : MonoBehaviour
{
    public enum Types
    {
        King, Queen, Rook, Bishop, Knight, Pawn, Target, ForbiddenTarget
    }

    public enum Colors
    {
        White, Black
    }

    public Types type;
    public Colors color;
}
