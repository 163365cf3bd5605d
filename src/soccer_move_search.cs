/// <summary>
/// Pawn soccer: the game's running state the search starts from.
/// </summary>
public static class soccer_move_search
{
    // While set, the computer opens with a random move.
    public static bool firstMove = false;
    // Goals of white minus goals of black so far.
    public static int goals_difference = 0;

    public static void reset()
    {
        goals_difference = 0;
    }
}
