/*
 * Fires the "character_has_stopped" trigger on the assigned animator when stopCharacterWalking
 * runs.
 */
using UnityEngine;

public class actions_of_character : MonoBehaviour
{
	[SerializeField]
	private Animator animator;

    private void stopCharacterWalking()
    {
		animator.SetTrigger("character_has_stopped");
	}
}
