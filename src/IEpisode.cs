/*
 * Contract for an episode that can be finished and queried for whether it has finished.
 */
using UnityEngine;

public interface IEpisode
{		
	void FinishEpisode();
	
	bool IsEpisodeFinished();
}
