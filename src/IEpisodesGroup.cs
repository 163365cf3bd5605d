/*
 * Contract for a group that supplies its episodes as a list.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IEpisodesGroup
{	
	List<AbstractEpisode> GetEpisodes(); 
}
