/*
 * Builds the fail reaction as a single episode that plays one configured sound through the visual
 * manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class single_sound_fail : abstract_activity_fail
{
	[SerializeField] private string soundName;
	[SerializeField] private visual_manager visualManager;

	protected override List<AbstractEpisode> createAbstractEpisodes()
	{		
		var sound = play_sound.addToGameObject(gameObject, soundName, visualManager, false, false);
		return new List<AbstractEpisode> { sound };
	}
}
