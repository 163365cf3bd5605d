using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// While it expects pieces, takes a piece dragged from off the board onto a square: the right piece
/// on an expected empty square stays there and joins the board (TrySucceeded), any other drop on the
/// board goes back (TryFailed).
/// </summary>
public class expected_chess_pieces_script : MonoBehaviour
{
    [SerializeField] private board_2D_service boardService;

    // Handed over by expected_chess_pieces_episode while it runs.
    public List<ExpectedChessPiece> expectedChessPieces = new List<ExpectedChessPiece>();

    public event EventHandler TrySucceeded;
    public event EventHandler TryFailed;

    private GameObject dragged;
    private Vector3 dragStart;
    private Vector3 grabOffset;

    // ---

    // Callers ask about the expected squares: such a square waits while nothing stands on it.
    public bool IsSquareExpectingChessPiece(string position)
    {
        return this.boardService.GetBoardObjectByPositionInChessNotation(position) == null;
    }

    // ---

    private void Update()
    {
        if (this.expectedChessPieces.Count == 0)
        {
            return;
        }

        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D hit = InputUtils.getAllCollidersAtMousePosition().FirstOrDefault(c =>
                c.GetComponent<chess_piece>() != null && !this.boardService.GetBoardObjectsAsList().Contains(c.gameObject));
            if (hit != null)
            {
                this.dragged = hit.gameObject;
                this.dragStart = this.dragged.transform.position;
                this.grabOffset = this.dragStart - mouse;
            }
        }
        else if (this.dragged != null && Input.GetMouseButton(0))
        {
            this.dragged.transform.position = mouse + this.grabOffset;
        }
        else if (this.dragged != null)
        {
            this.drop(move_pieces_service.SquareAt(this.boardService, mouse));
        }
    }

    // ---

    private void drop(board_2D_position square)
    {
        GameObject piece = this.dragged;
        chess_piece pieceData = piece.GetComponent<chess_piece>();
        this.dragged = null;

        bool right = square != null && this.IsSquareExpectingChessPiece(square.PosInChessNotation) && this.expectedChessPieces.Any(p =>
            p.position == square.PosInChessNotation && p.type == pieceData.type && p.color == pieceData.color);
        if (!right)
        {
            piece.transform.position = this.dragStart;
            if (square != null && this.TryFailed != null)
            {
                this.TryFailed(this, EventArgs.Empty);
            }
            return;
        }

        Vector3 target = this.boardService.transform.TransformPoint(this.boardService.GetCoordinates((int)square.X, (int)square.Y));
        target.z = piece.transform.position.z;
        piece.transform.position = target;
        this.boardService.SetBoardObjectAt(square, piece);
        if (this.TrySucceeded != null)
        {
            this.TrySucceeded(this, EventArgs.Empty);
        }
    }
}
