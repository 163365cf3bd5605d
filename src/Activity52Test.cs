/*
 * Plays up to 1000 chess games in a row between two move-deciding AIs on a 2D board and prints
 * scores and running win totals after each game. Start resets the board for each game and waits on
 * processGame. processGame alternates the two players until a side has no move or the move limit
 * is passed, then awards the win. Each turn runs through MakeMove(player), which asks the AI for a
 * move, animates it, and then checks whether a pawn reached its scoring row.
 */
using System.Security.AccessControl;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Activity52Test : AbstractEpisode {
	public ChessMoveDecisionMaker whiteAI;
	public ChessMoveDecisionMaker blackAI;
	public board_2D_setup_script setupScript;

	public board_2D_objects_service boardObjectService;

	private board_2D_service boardService;

	private IEnumerator Start () {
		boardService = boardObjectService.boardService;

		var whitePlayer = new ChessPlayer ();
		whitePlayer.Ai = whiteAI;
		whitePlayer.White = true;
		var blackPlayer = new ChessPlayer ();
		// White is left false, so this AI is asked for black's moves and scores on row 7.
		blackPlayer.Ai = blackAI;

		for (var i = 0; i < 1000; i++) {
			boardService.SetupBoard (setupScript);

			yield return StartCoroutine (processGame (whitePlayer, blackPlayer));

			print ("score " + whitePlayer.Score + ":" + blackPlayer.Score + " | wins " + whitePlayer.Wins + ":" + blackPlayer.Wins);

			// Only Score is cleared between games; Wins keep accumulating, so the printed wins are
			// totals so far.
			whitePlayer.Score = blackPlayer.Score = 0;

			yield return new WaitForSeconds (2f);
		}
		print ("done");
	}

	private IEnumerator processGame(ChessPlayer whitePlayer, ChessPlayer blackPlayer) {
		var moveCounter = 0;
		bool whiteMove = true;
		while (true) {
			ChessMoveDecision lastMove;
			if (whiteMove) {
				yield return StartCoroutine (MakeMove (whitePlayer));
				lastMove = whitePlayer.LastMove;
			} else {
				yield return StartCoroutine (MakeMove (blackPlayer));
				lastMove = blackPlayer.LastMove;
			}
			whiteMove = !whiteMove;
			// Short-circuit evaluation means ++moveCounter runs only for a real move. The 1001st
			// counted move makes the test fail and sends the game to the result branch with
			// moveCounter at 1001.
			if (!lastMove.noMoves && ++moveCounter <= 1000) {
				yield return null;
				continue;
			}

			if (moveCounter > 1000) {
				print ("move limit: "+ moveCounter);
			}
			if (lastMove.gameState == ChessMoveDecision.GameState.MATE_TO_BLACK) {
				whitePlayer.Wins++;
				print ("mate to black");
			}
			else if (lastMove.gameState == ChessMoveDecision.GameState.MATE_TO_WHITE) {
				blackPlayer.Wins++;
				print ("mate to white");
			}
			else if (whitePlayer.Score > blackPlayer.Score) {
				whitePlayer.Wins++;
			}
			else if (whitePlayer.Score < blackPlayer.Score) {
				blackPlayer.Wins++;
			}
			break;
		}
	}

	private IEnumerator MakeMove(ChessPlayer player) {
		var move = player.Ai.getNextMove (player.White);
		player.LastMove = move;
		// With no source square nothing is animated, but LastMove is already stored so processGame
		// can read the result.
		if (move.fromPosition == null) {
			yield break;
		}
		yield return StartCoroutine (MakeMove (move.fromPosition, move.toPosition));

		var toPos = new board_2D_position(move.toPosition);
		var piece = boardService.GetChessPieceAt (toPos);
		// A pawn landing on row 0 for white or row 7 for black is taken off the board and earns
		// its owner a point.
		var expectedLine = player.White ? 0 : 7;
		if (piece.type == chess_piece.Types.Pawn && toPos.Y == expectedLine) {
			boardObjectService.RemoveGameObjectFromSquare (toPos.PosInChessNotation, true);
			player.Score++;
		}
	}

	private IEnumerator MakeMove(string from, string to) {
		boardObjectService.MoveObjectFromSquareToSquare (from, to);
		while (boardObjectService.IsChessPieceMoving ()) {
			yield return null;
		}
	}

	private class ChessPlayer {
		public int Score;
		public int Wins;
		public ChessMoveDecisionMaker Ai;
		public bool White;
		public ChessMoveDecision LastMove;
	}
}
