using UnityEngine;

/// <summary>
/// A board setup: pieces[i] (prefab or inactive template) stands on positions[i] (chess notation).
/// </summary>
public class board_2D_setup_script : MonoBehaviour
{
    public GameObject[] pieces;
    public string[] positions;
}
