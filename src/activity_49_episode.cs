/*
 * Runs an episode in which the player must move every board piece not listed as already moved.
 * Start collects those pieces and enables moving and validation. Each completed move removes its
 * piece, and Update finishes the episode once none remain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class activity_49_episode : AbstractEpisode 
{
	[SerializeField]
	private string[] alreadyMovedPieces;
	[SerializeField]
	private board_2D_service boardService;
	[SerializeField]
	private board_2D_objects_service boardObjectsService;
	[SerializeField]
	private move_pieces_service movePieceService;
	[SerializeField]
	private chess_move_validator moveValidator;
	private List<GameObject> pawnsToMove = new List<GameObject>();


	void Start ()
	{
		List<GameObject> processedPawns = new List<GameObject>();

		foreach (string position in alreadyMovedPieces)
		{
			GameObject boardObject = boardService.GetBoardObjectByPositionInChessNotation(position);

			// A listed square with no piece is a scene setup error, so it fails at once.
			if(boardObject == null)
				throw new UnityException("there is no piece at " + position);

			processedPawns.Add(boardObject);
		}

		foreach(GameObject pawn in boardService.GetBoardObjectsAsList())
		{
			if(!processedPawns.Contains(pawn))
				pawnsToMove.Add(pawn);
		}

		boardObjectsService.MoveCompleted += HandleMoveCompleted;
		movePieceService.enabled = true;
		moveValidator.enabled = true;
	}
	
	void Update ()
	{
		if(pawnsToMove.Count == 0)
		{
			// Unsubscribe and disable before finishing so that later moves are neither possible
			// nor counted.
			boardObjectsService.MoveCompleted -= HandleMoveCompleted;
			movePieceService.enabled = false;
			moveValidator.enabled = false;

			FinishEpisode();
		}
	}
	
	void HandleMoveCompleted (object sender, EventArgs e)
	{
		// The event sender is the moved piece; Remove does nothing when that piece is not in the
		// list, such as a second move of the same piece.
		GameObject pawn = sender as GameObject;
		pawnsToMove.Remove(pawn);
	}
}
