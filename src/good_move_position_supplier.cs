/*
 * Returns the from and to squares of the decision maker's next move for the configured side as a
 * two-element list, or an empty list when no move exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class good_move_position_supplier : PositionsSupplier
{
    [SerializeField]
    private ChessMoveDecisionMaker decisionMaker;

    [SerializeField]
    private bool whiteSide = true;

    override public List<string> GetPositions()
    {
        ChessMoveDecision decision = decisionMaker.getNextMove(whiteSide);
        List<string> res = new List<string>();
        if (!decision.noMoves)
        {
            res.Add(decision.fromPosition);
            res.Add(decision.toPosition);
        }
        return res;
    }
}
