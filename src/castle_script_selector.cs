/*
 * Enables the tutorial script on the first castle visit and the usual script afterwards, marking
 * the tutorial completed right after reading the flag.
 */
using UnityEngine;

public class castle_script_selector : MonoBehaviour {
	[SerializeField] tutorial_castle_script tutorialScript;
	[SerializeField] usual_castle_script usualScript;

	void Awake () {
		bool tutorialCompleted = TutorialService.IsCompletedIn(scenes_enum.Castle);
		tutorialScript.enabled = !tutorialCompleted;
		usualScript.enabled = tutorialCompleted;

		TutorialService.SetCompletedIn(scenes_enum.Castle);
	}
}
