using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts arrow objects over board squares and removes them all at once.
/// </summary>
public class board_2D_arrows_service : MonoBehaviour
{
    [SerializeField] private board_2D_service boardService;

    private List<GameObject> arrows = new List<GameObject>();

    // ---

    // The prefab is the one drawn for the direction and carries its own offset from the square.
    public void CreateArrow(string position, Directions direction, GameObject arrowPrefab)
    {
        GameObject square = this.boardService.GetSquareByPositionInChessNotation(position);
        GameObject arrow = Instantiate(arrowPrefab, square.transform.position + arrowPrefab.transform.position, arrowPrefab.transform.rotation) as GameObject;
        this.arrows.Add(arrow);
    }

    // ---

    public void RemoveAllArrows()
    {
        foreach (GameObject arrow in this.arrows)
        {
            Destroy(arrow);
        }

        this.arrows.Clear();
    }
}
