/// <summary>
/// The computer's next move and the state of the game it leads to (see ChessMoveDecisionMaker).
/// </summary>
public class ChessMoveDecision
{
    public enum GameState
    {
        NONE, MATE_TO_WHITE, MATE_TO_BLACK, CHECK_TO_BLACK, SOCCER_PROMOTE
    }

    public string fromPosition;
    public string toPosition;
    public bool noMoves;
    public GameState gameState = GameState.NONE;
    // Row outside the board the promoted pawn is kicked to: -1 above row 0 (white), 8 below row 7 (black).
    public int soccerPromotedPawnY;
}
