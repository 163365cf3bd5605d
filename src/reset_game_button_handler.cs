/*
 * Resets saved game progress through GameService.ResetProgress when the button is pressed.
 */
using UnityEngine;
using System;

public class reset_game_button_handler : AbstractButtonHandler {
	protected override void HandleButtonPressed (object sender, EventArgs e)
	{
		GameService.ResetProgress ();
	}
}
