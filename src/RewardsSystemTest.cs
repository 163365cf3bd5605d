/*
 * Runs the reward coroutine for four reward values, one after another. Before each run it deletes
 * the preference stored under that value's name, and after each run it pauses half a second.
 */
using UnityEngine;
using System.Collections;

public class RewardsSystemTest : MonoBehaviour {
	[SerializeField]
	private rewards_system rewardsSystem;
	
	IEnumerator Start () {
		reward_enum[] testCases = new reward_enum[]{ reward_enum.Game_20, reward_enum.Game_21, reward_enum.Game_19, reward_enum.Game_26};
		foreach(var reward in testCases) {
			yield return StartCoroutine (RewardTest (reward));
		}
	}
	
	IEnumerator RewardTest (reward_enum nameOfGameThatWasWon) {
		GamePreferences.DeleteKey (nameOfGameThatWasWon.ToString());
		yield return StartCoroutine(Coroutines.Reward (nameOfGameThatWasWon));
		yield return new WaitForSeconds (0.5f);
	}
}
