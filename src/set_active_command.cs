/*
 * Each time it is enabled, sets objectToEnable's active state to the active flag, then disables
 * itself, so it acts again only on the next enable.
 */
using UnityEngine;

public class set_active_command : MonoBehaviour
{

    [SerializeField]
    private GameObject objectToEnable;

    [SerializeField]
    private bool active;

    void OnEnable()
    {
        objectToEnable.SetActive(active);
        this.enabled = false;
    }
}
