/*
 * For `duration` seconds, moves each object every frame and then finishes. With `simpleMove`,
 * every object moves by `speed`. Otherwise, objects right of x = 0 move left and the rest move
 * right, all with the same y speed.
 */
using UnityEngine;

public class p2theme1a_object_enter : AbstractEpisode
{
    [SerializeField] private GameObject[] objects;
    [SerializeField] private float duration;
    [SerializeField] private Vector2 speed;
    [SerializeField] private bool simpleMove;

    // ---

    private float time;

    // ---

    private void Update()
    {
        this.time += Time.deltaTime;
        foreach (GameObject obj in this.objects)
        {
            if (!this.simpleMove)
            {
                // The side is checked again every frame, so an object that crosses x = 0 reverses
                // its horizontal direction.
                if (obj.transform.position.x > 0.0f)
                {
                    obj.transform.position += new Vector3(-this.speed.x, this.speed.y) * Time.deltaTime;
                }
                else
                { 
                    obj.transform.position += new Vector3( this.speed.x,  this.speed.y) * Time.deltaTime;
                }
            }
            else
            { 
                obj.transform.position += new Vector3(this.speed.x, this.speed.y) * Time.deltaTime;
            }
        }

        // For example, with `duration` 2 the episode finishes on the first frame after 2 seconds
        // have passed.
        if (this.time > this.duration)
        {
            this.FinishEpisode();
        }
    }
}
