/*
 * Contract for starting, stopping and querying a fireworks display.
 */
using UnityEngine;

public interface IFireworks
{	
	void StartFireworks();
	
	void StopFireworks();
	
	bool AreFireworksShown();
}
