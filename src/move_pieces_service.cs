using System;
using UnityEngine;

/// <summary>
/// The player's moves while enabled: a piece is dragged and dropped on a square, or tapped and then
/// the square tapped. A legal move goes to board_2D_objects_service; a refused one puts the piece
/// back and raises MoveRejected.
/// </summary>
public class move_pieces_service : MonoBehaviour
{
    public class MoveEventArgs : EventArgs
    {
        public enum RejectReason
        {
            INVALID_MOVE, IN_CHECK
        }

        public board_2D_position From { get; private set; }
        public board_2D_position To { get; private set; }
        public chess_piece Piece { get; private set; }
        public RejectReason ReasonRejected { get; private set; }

        public MoveEventArgs(board_2D_position from, board_2D_position to, chess_piece piece, RejectReason reasonRejected)
        {
            this.From = from;
            this.To = to;
            this.Piece = piece;
            this.ReasonRejected = reasonRejected;
        }
    }

    // ---

    [SerializeField] private board_2D_objects_service objectsService;
    [SerializeField] private chess_move_validator moveValidator;
    // The games' scenes let the player move only the white pieces; the lessons move both colours.
    [SerializeField] private bool onlyWhitePieces = false;

    public event EventHandler<MoveEventArgs> MoveRejected;

    private chess_piece selected;
    private board_2D_position selectedFrom;
    private Vector3 selectedStart;
    private Vector3 grabOffset;
    private bool dragging = false;

    // ---

    private void Update()
    {
        if (this.objectsService.IsChessPieceMoving())
        {
            return;
        }

        board_2D_service board = this.objectsService.boardService;
        Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        board_2D_position square = SquareAt(board, mouse);

        if (Input.GetMouseButtonDown(0))
        {
            chess_piece piece = square == null ? null : board.GetChessPieceAt(square);
            // A piece the player may not move is tapped as an empty square.
            if (piece != null && this.onlyWhitePieces && !piece.color.IsWhite())
            {
                piece = null;
            }

            // A piece is picked (one of the picked piece's colour replaces it); otherwise the tap is the move.
            if (piece != null && (this.selected == null || piece.color == this.selected.color))
            {
                this.putBack();
                this.selected = piece;
                this.selectedFrom = square;
                this.selectedStart = piece.transform.position;
                this.grabOffset = this.selectedStart - mouse;
                this.dragging = true;
            }
            else if (this.selected != null)
            {
                this.tryMove(square);
            }
        }
        else if (this.dragging && Input.GetMouseButton(0))
        {
            this.selected.transform.position = mouse + this.grabOffset;
        }
        else if (this.dragging)
        {
            // Dropped on its own square the piece stays picked for a tap on the target square.
            this.dragging = false;
            if (square != null && square.PosInChessNotation == this.selectedFrom.PosInChessNotation)
            {
                this.selected.transform.position = this.selectedStart;
            }
            else
            {
                this.tryMove(square);
            }
        }
    }

    // ---

    private void OnDisable()
    {
        this.putBack();
    }

    // ---

    private void putBack()
    {
        if (this.selected != null)
        {
            this.selected.transform.position = this.selectedStart;
        }

        this.selected = null;
        this.dragging = false;
    }

    // ---

    private void tryMove(board_2D_position to)
    {
        chess_piece piece = this.selected;
        board_2D_position from = this.selectedFrom;
        this.selected = null;
        this.dragging = false;

        MoveEventArgs.RejectReason reason = MoveEventArgs.RejectReason.INVALID_MOVE;
        if (to != null && this.moveValidator.GetPossibleMoves(from).Contains(to.PosInChessNotation))
        {
            board_2D_service board = this.objectsService.boardService;
            board.MakeMove(from, to);
            bool inCheck = check_in_check.kingInCheck(board, piece.color.IsWhite(), this.moveValidator);
            board.TakeBack();
            if (!inCheck)
            {
                this.objectsService.MoveObjectFromSquareToSquare(from.PosInChessNotation, to.PosInChessNotation);
                return;
            }

            reason = MoveEventArgs.RejectReason.IN_CHECK;
        }

        // A refused move or a drop off the board puts the piece back.
        piece.transform.position = this.selectedStart;
        if (to != null && this.MoveRejected != null)
        {
            this.MoveRejected(this, new MoveEventArgs(from, to, piece, reason));
        }
    }

    // ---

    // The board square under a world point (null off the board), from the board's grid.
    public static board_2D_position SquareAt(board_2D_service board, Vector3 worldPoint)
    {
        Vector2 local = board.transform.InverseTransformPoint(worldPoint);
        Vector2 origin = board.GetCoordinates(0, 0);
        Vector2 step = board.GetCoordinates(1, 1) - origin;
        int x = Mathf.RoundToInt((local.x - origin.x) / step.x);
        int y = Mathf.RoundToInt((local.y - origin.y) / step.y);

        return x >= 0 && y >= 0 && x < board.Width && y < board.Height ? new board_2D_position((uint)x, (uint)y) : null;
    }
}
