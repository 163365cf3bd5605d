/*
 * Fires the "king_has_stopped" trigger on the assigned animator when stopKingWalking runs.
 */
using UnityEngine;

public class actions_of_king : MonoBehaviour
{
	[SerializeField]
	private Animator animator;
	
    private void stopKingWalking()
    {
		animator.SetTrigger("king_has_stopped");
	}
}
