/*
 * Fires the ball transformation on the scene object named as the cloned white pawn, logs an error
 * if that object is missing, and finishes the episode at once.
 */
using UnityEngine; //MonoBehaviour

public class transform_pawn_to_ball : AbstractEpisode
{
    void Start()
    {
        string pawn = "white_pawn_for_move(Clone)";
        GameObject go = GameObject.Find(pawn);
        if (go != null)
            go.GetComponent<Animator>().SetTrigger("transform_to_ball");
        else
            Debug.LogError("pawn " + pawn + " not found");
        FinishEpisode();
    }
}
