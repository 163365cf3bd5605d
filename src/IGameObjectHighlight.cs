/*
 * Contract for switching a game object's highlight on or off and querying its state.
 */
using UnityEngine;

public interface IGameObjectHighlight
{	
	bool IsGameObjectHighlighted();
	void Highlight();
	void RemoveHighlight();
}
