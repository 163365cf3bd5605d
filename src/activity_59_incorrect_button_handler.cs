/*
 * Plays the incorrect-answer clip whenever a button other than the episode's target is pressed,
 * but only while the episode component is enabled. Update polls that enabled flag every frame and
 * subscribes or unsubscribes the handler when it changes. addedHandler stops the handler from
 * being subscribed twice.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class activity_59_incorrect_button_handler : MonoBehaviour {
	[SerializeField] private button[] buttons;
	[SerializeField] private button_pressed_episode episode;
	[SerializeField] private visual_manager visualManager;

	private List<button> incorrectButtons;
	private bool addedHandler = false;

	void Start () {
		// Built once in Start, so a target button assigned later is not excluded. Except also
		// drops duplicate entries.
		incorrectButtons = buttons.Except(new [] { episode.targetButtonScript }).ToList();
	}
	
	void Update () {
		if(episode.enabled && !addedHandler) {
			foreach(button b in incorrectButtons) {
				b.ButtonPressed += HandleButtonPressed;
			}
			addedHandler = true;
		}
		else if(!episode.enabled && addedHandler) {
			foreach(button b in incorrectButtons) {
				b.ButtonPressed -= HandleButtonPressed;
			}
			addedHandler = false;
		}
	}

	private void HandleButtonPressed(object sender, EventArgs e) {
		visualManager.play("incorrect_checkmate", 0, float.MaxValue);
	}
}
