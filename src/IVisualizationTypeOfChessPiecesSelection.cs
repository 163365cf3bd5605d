/*
 * Contract for switching the visual marking of a selected chess piece on and off.
 */
using UnityEngine;

public interface IVisualizationTypeOfChessPiecesSelection {
	void EnableVisualization(chess_piece selectedChessPieceScript);
	
	void DisableVisualization(chess_piece selectedChessPieceScript);
}
