/*
 * Picks one of several sub-hints when enabled: the first for a pawn on its starting square, a
 * random other one otherwise; disabling passes on to the chosen hint.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class activity_50_hint : AbstractHint
{
	[SerializeField]
	private board_2D_service boardService;
	[SerializeField]
	private AbstractHint[] hints;
	private AbstractHint currentHint;

	protected override void OnEnabled ()
	{		
		var pawn = boardService.FindPiece(chess_piece.Types.Pawn);
		bool pawnInStartingPosition = pawn_move.IsStartPosition(pawn.position, pawn.color);

		if(pawnInStartingPosition)
		{
			currentHint = hints[0];
		}
		else
		{
			// Copies the array so that the first hint can be excluded without changing hints.
			var notStartSituationHints = hints.ToList();
			notStartSituationHints.Remove(hints[0]);
			currentHint = notStartSituationHints.GetRandomItem();
		}

		currentHint.Enable();
	}

	protected override void OnDisabled ()
	{
		currentHint.Disable();
		currentHint = null;
	}
}
