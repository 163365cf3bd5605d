/*
 * Mirrors each listed object horizontally by negating its local x scale once in Start, then
 * finishes at once; a second flip would restore the original facing.
 */
using System.Collections.Generic;
using UnityEngine;

public class p2theme1a_object_return : AbstractEpisode
{
    [SerializeField] private List<GameObject> objectsToTurn;

    // ---

    private void Start()
    {
        foreach (GameObject obj in this.objectsToTurn)
        {
            Vector3 scale = obj.transform.localScale;
            scale.x *= -1.0f;
            obj.transform.localScale = scale;
        }

        this.FinishEpisode();
    }
}
