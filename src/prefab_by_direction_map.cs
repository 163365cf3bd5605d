using System;
using UnityEngine;

/// <summary>
/// Scene-set map from a direction to an object (e.g. the arrow prefab drawn for that direction).
/// </summary>
public class prefab_by_direction_map : MonoBehaviour
{
    [SerializeField] private Directions[] directions;
    [SerializeField] private GameObject[] objects;

    // ---

    public GameObject GetObject(Directions direction)
    {
        int index = Array.IndexOf(this.directions, direction);
        return index < 0 ? null : this.objects[index];
    }
}
