/*
 * Animates objects across the board while keeping the record in board_2D_service current before
 * the animation starts. A move on the board records the move in the service, so it can be taken
 * back, and then runs a coroutine that slides the object over moveDuration. A move off the board
 * only empties the source square. The coroutine raises MoveStarted, PieceCaptured and
 * MoveCompleted with the moved object as sender, and counts running slides so callers can wait
 * until IsChessPieceMoving turns false.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the board's objects with an animation: the board takes the move at once, the object slides
/// to its square, a captured object is destroyed on arrival. Events have the moved object as sender.
/// </summary>
public class board_2D_objects_service : MonoBehaviour
{
    public class MoveEventArgs : EventArgs
    {
        public board_2D_position From { get; private set; }
        // null for a move off the board.
        public board_2D_position To { get; private set; }
        public GameObject CapturedPiece { get; private set; }

        public MoveEventArgs(board_2D_position from, board_2D_position to, GameObject capturedPiece)
        {
            this.From = from;
            this.To = to;
            this.CapturedPiece = capturedPiece;
        }
    }

    // ---

    public board_2D_service boardService;
    [SerializeField] private float moveDuration = 0.5f;

    public event EventHandler<MoveEventArgs> MoveStarted;
    public event EventHandler<MoveEventArgs> PieceCaptured;
    public event EventHandler<MoveEventArgs> MoveCompleted;

    /// <summary>
    /// Number of slide coroutines in progress. It rises when a slide starts and drops on arrival,
    /// before the capture and completion events fire, so handlers of those events already see the
    /// finished slide as no longer counted.
    /// </summary>
    private int movingPieces = 0;

    // ---

    public void MoveObjectFromSquareToSquare(string from, string to)
    {
        board_2D_position fromPosition = new board_2D_position(from);
        board_2D_position toPosition = new board_2D_position(to);
        GameObject boardObject = this.boardService.GetBoardObjectAt(fromPosition);
        // The captured object is read before MakeMove, because afterwards the "to" square holds
        // the moving object. The captured object stays in the scene until the slide arrives.
        GameObject captured = this.boardService.GetBoardObjectAt(toPosition);

        // MakeMove runs first, so board queries made during the animation already see the new
        // position.
        this.boardService.MakeMove(fromPosition, toPosition);
        this.StartCoroutine(this.move(boardObject, new MoveEventArgs(fromPosition, toPosition, captured), (int)toPosition.X, (int)toPosition.Y));
    }

    // ---

    // The object leaves the board and slides to the cell (toX, toY) of the board's grid continued
    // outside it.
    public void MoveObjectOutsideBoard(board_2D_position from, int toX, int toY)
    {
        GameObject boardObject = this.boardService.GetBoardObjectAt(from);
        // Only the source square is emptied and nothing goes on the take-back stack.
        this.boardService.SetBoardObjectAt(from, null);
        this.StartCoroutine(this.move(boardObject, new MoveEventArgs(from, null, null), toX, toY));
    }

    // ---

    public void RemoveGameObjectFromSquare(string position, bool destroy)
    {
        board_2D_position boardPosition = new board_2D_position(position);
        GameObject boardObject = this.boardService.GetBoardObjectAt(boardPosition);
        // When destroy is false, the object is removed from the board's record but stays in the
        // scene.
        this.boardService.SetBoardObjectAt(boardPosition, null);
        if (destroy)
        {
            Destroy(boardObject);
        }
    }

    // ---

    public bool IsChessPieceMoving()
    {
        return this.movingPieces > 0;
    }

    // ---

    private IEnumerator move(GameObject boardObject, MoveEventArgs e, int toX, int toY)
    {
        this.movingPieces++;
        // Moves off the board (To is null) raise no MoveStarted, though they still raise the
        // counter.
        if (e.To != null && this.MoveStarted != null)
        {
            this.MoveStarted(boardObject, e);
        }

        // GetCoordinates is local to the board, so TransformPoint turns it into a world position.
        // The object's own z is kept so its depth does not change.
        Vector3 target = this.boardService.transform.TransformPoint(this.boardService.GetCoordinates(toX, toY));
        target.z = boardObject.transform.position.z;
        yield return this.StartCoroutine(Coroutines.Move(boardObject, target, this.moveDuration));

        this.movingPieces--;
        if (e.CapturedPiece != null)
        {
            // The captured object is destroyed only on arrival, so it stays visible until the
            // slide ends. PieceCaptured then gets args whose CapturedPiece has already been passed
            // to Destroy.
            Destroy(e.CapturedPiece);
            if (this.PieceCaptured != null)
            {
                this.PieceCaptured(boardObject, e);
            }
        }

        // MoveCompleted fires for every slide, off-board ones included.
        if (this.MoveCompleted != null)
        {
            this.MoveCompleted(boardObject, e);
        }
    }
}
