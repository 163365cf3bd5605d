/*
 * Destroys its own GameObject as soon as it starts.
 */
using UnityEngine;

public class close_command : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject);
    }
}
