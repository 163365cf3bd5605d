/// <summary>
/// Pawns-against-queen games: set by the game before a decision while the opening moves are made.
/// </summary>
public static class pawn_group_move
{
    // While set, the computer opens with a random move.
    public static bool firstMove = false;
}
