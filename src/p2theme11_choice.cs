/*
 * Plays an intro resource and waits for a button press, then swaps the visible objects, plays a
 * finishing resource and finishes the episode once that resource stops.
 */
using System;
using UnityEngine;

public class p2theme11_choice : AbstractEpisode
{
	[SerializeField]
	private button buttonScript;
	[SerializeField]
	private GameObject clickObjectToDisable;
	[SerializeField]
	private GameObject objectToEnable;
	[SerializeField]
	private string initialResourceToPlay;
	[SerializeField]
	private string finishResourceToPlay;
	[SerializeField]
	private visual_manager visualManager;
	private bool clicked = false;

	void Start()
	{
		visualManager.play(initialResourceToPlay, 0);
		buttonScript.ButtonPressed += onClick;
	}

	void onClick(object sender, EventArgs e)
	{
		visualManager.play(finishResourceToPlay, 0);
		clickObjectToDisable.SetActive(false);
		objectToEnable.SetActive(true);
		clicked = true;
	}

	void Update()
	{
		// The clicked flag stops the episode from finishing before any press, while the finish
		// resource has not yet played.
		if(clicked && !visualManager.isPlaying(finishResourceToPlay))
		{
			FinishEpisode();
		}
	}
}
