using System;
using System.Collections;
using UnityEngine;
using ScriptsPause;

/// <summary>
/// Scene singleton: gives each won game's coins once and shows them on RewardPanel (the star
/// counter). Not paused, so a reward runs during a comics.
/// </summary>
public class rewards_system : MonoBehaviour, INotPausable {
	public event Action PlayerHasBeenRewarded = () => {};
	public GameObject RewardPanel;
	[SerializeField] private TextMesh coinsText;
	[SerializeField] private uint coinsForReward = 1;
	[SerializeField] private float rewardDuration = 2f;

	private static rewards_system instance;
	private bool playerIsRewardingNow;

	public static rewards_system GetInstance () {
		return instance;
	}

	/// <summary>
	/// Shows the star counter.
	/// </summary>
	public static void Enable () {
		if (instance != null) {
			instance.RewardPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Hides the star counter.
	/// </summary>
	public static void Disable () {
		if (instance != null) {
			instance.RewardPanel.SetActive(false);
		}
	}

	void Awake () {
		instance = this;
	}

	void OnDestroy () {
		instance = null;
	}

	void Update () {
		coinsText.text = RewardsService.getCurrentCoinsAmount().ToString();
	}

	public bool IsPlayerRewardingNow () {
		return playerIsRewardingNow;
	}

	/// <summary>
	/// False when this game's reward was given before (its name is the saved key) or a reward is
	/// showing now. Otherwise adds and saves the coins and shows them; PlayerHasBeenRewarded fires
	/// when that ends.
	/// </summary>
	public bool Reward (reward_enum nameOfGameThatWasWon) {
		string key = nameOfGameThatWasWon.ToString();
		if (playerIsRewardingNow || GamePreferences.HasKey(key)) {
			return false;
		}
		GamePreferences.SetInt(key, 1);
		RewardsService.addCoins(coinsForReward);
		playerIsRewardingNow = true;
		bool panelWasActive = RewardPanel.activeSelf;
		RewardPanel.SetActive(true);
		StartCoroutine(ShowReward(panelWasActive));
		return true;
	}

	IEnumerator ShowReward (bool panelWasActive) {
		yield return new WaitForSeconds(rewardDuration);
		RewardPanel.SetActive(panelWasActive);
		playerIsRewardingNow = false;
		PlayerHasBeenRewarded();
	}
}
