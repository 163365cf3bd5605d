using UnityEngine;

/// <summary>
/// A square of the board; position in chess notation ("e2").
/// </summary>
public class board_2D_square : MonoBehaviour
{
    public string position;
}
