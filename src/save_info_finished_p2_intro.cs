/*
 * Stores an int preference flag as 0, saves the preferences and ends the episode at once.
 */
using UnityEngine;

public class save_info_finished_p2_intro : AbstractEpisode 
{
	void Start()
	{
		GamePreferences.SetInt ("GF_WE_CAN_PLAY_PART_TWO_INTRO", 0);
		GamePreferences.Save ();
		FinishEpisode ();
	}
}
