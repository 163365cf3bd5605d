/*
 * Tracks the last clicked chess piece. On each left-button press it scans the colliders under the
 * mouse, and the first object with a chess_piece component becomes the selection and is reported
 * through PieceSelected. A press that hits no piece reports the previous selection through
 * PieceUnselected.
 */
using UnityEngine;

public class chess_piece_selector : MonoBehaviour {
    private GameObject selectedPiece;

    public delegate void PieceInfo(GameObject chessPiece);

    /// <summary>
    /// Starting each event with an empty delegate lets it be raised safely when nothing has
    /// subscribed.
    /// </summary>
    public event PieceInfo PieceSelected = delegate {};
    public event PieceInfo PieceUnselected = delegate {};

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject previousSelectedPiece = selectedPiece;

            selectedPiece = null;
            var colliders2d = InputUtils.getAllCollidersAtMousePosition();
            foreach (var collider2d in colliders2d)
            {
                var chessPiece = collider2d.gameObject;
                if (chessPiece.GetComponent<chess_piece>() != null)
                {
                    selectedPiece = chessPiece;
                    PieceSelected(selectedPiece);
                    break;
                }
            }

            if (selectedPiece == null)
            {
                // The previous piece may be null when nothing was selected before. Clicking
                // straight from one piece to another raises only PieceSelected.
                PieceUnselected(previousSelectedPiece);
            }
        }
    }
}
