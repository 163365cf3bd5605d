/*
 * Holds the board's logical state in [column, row] arrays that init fills lazily. Most queries
 * call init first, so other components may use the board before its own Start runs. Squares are
 * found once among all child board_2D_square components. place writes each object together with
 * its cached chess_piece, keeping the two arrays in step. MakeMove pushes a MoveInfo and TakeBack
 * pops it to restore both squares, so a move can be tried and undone. Positions outside 8x8 read
 * as null, and list queries walk row 0 first, each row from column 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The 8x8 board: its squares (direct children with board_2D_square), the objects standing on them,
/// a highlight sprite slot per square, and logical moves that can be taken back.
/// Row Y = 8 - rank (row 0 is rank 8), column X = file (column 0 is file a).
/// </summary>
public class board_2D_service : MonoBehaviour
{
    // Applied when the board is first used.
    [SerializeField] private board_2D_setup_script initialSetup;

    /// <summary>
    /// Makes the square scan and the initial setup happen once, whichever caller comes first.
    /// </summary>
    private bool initialized = false;
    private GameObject[,] squares = new GameObject[8, 8];
    private GameObject[,] boardObjects = new GameObject[8, 8];
    /// <summary>
    /// Each board object's chess_piece component, or null where the object has none. Such an object
    /// still occupies its square but is not a piece.
    /// </summary>
    private chess_piece[,] pieces = new chess_piece[8, 8];
    private GameObject[,] squareHighlightSprites = new GameObject[8, 8];
    /// <summary>
    /// Moves made by MakeMove, newest on top; TakeBack undoes them in reverse order.
    /// </summary>
    private Stack<MoveInfo> moves = new Stack<MoveInfo>();

    private class MoveInfo
    {
        public board_2D_position from, to;
        /// <summary>
        /// captured is whatever stood on "to" before the move, possibly null, and it goes back
        /// there on TakeBack.
        /// </summary>
        public GameObject moved, captured;
    }

    public int Width { get { return 8; } }
    public int Height { get { return 8; } }

    // ---

    private void Start()
    {
        this.init();
    }

    private void init()
    {
        if (this.initialized) return;
        // The flag is set before the work, because SetupBoard and place call init again while it
        // is still running. Setting it later would recurse.
        this.initialized = true;

        foreach (board_2D_square square in this.GetComponentsInChildren<board_2D_square>(true))
        {
            // Each square fills the cell named by its own notation. If two squares share a
            // notation, the later one found wins.
            uint[] xy = BoardCoordinatesConverter.ConvertToXYFormat(square.position);
            this.squares[xy[0], xy[1]] = square.gameObject;
        }

        if (this.initialSetup != null)
        {
            this.SetupBoard(this.initialSetup);
        }
    }

    /// <summary>
    /// Taking long lets callers pass coordinates that went below zero after arithmetic on uint
    /// positions, without wraparound.
    /// </summary>
    private bool inside(long x, long y)
    {
        return x >= 0 && y >= 0 && x < this.Width && y < this.Height;
    }

    private void place(uint x, uint y, GameObject boardObject)
    {
        this.init();
        this.boardObjects[x, y] = boardObject;
        this.pieces[x, y] = boardObject == null ? null : boardObject.GetComponent<chess_piece>();
    }

    /// <summary>
    /// The order is fixed (row by row, each left to right), which gives FindPiece its "first".
    /// </summary>
    private List<GameObject> collect(GameObject[,] array, System.Func<uint, uint, bool> where)
    {
        this.init();
        List<GameObject> result = new List<GameObject>();
        for (uint y = 0; y < this.Height; y++)
        {
            for (uint x = 0; x < this.Width; x++)
            {
                if (array[x, y] != null && where(x, y)) result.Add(array[x, y]);
            }
        }
        return result;
    }

    // Squares from one corner to the opposite corner of a diagonal; empty when they are not on one.
    private System.Func<uint, uint, bool> onDiagonal(string initialPosition, string finalPosition)
    {
        board_2D_position a = new board_2D_position(initialPosition);
        board_2D_position b = new board_2D_position(finalPosition);
        // Example for "a1" to "c3": a=(0,7), b=(2,5), dx=2, dy=-2. Square (1,6) gives (1-0)*1 ==
        // (6-7)*-1, so it is included; square (1,7) gives 1 vs 0, so it is not. When |dx| != |dy|
        // no square passes. When a equals b, only a passes.
        long dx = (long)b.X - a.X, dy = (long)b.Y - a.Y;
        return (x, y) => System.Math.Abs(dx) == System.Math.Abs(dy)
            && (x - (long)a.X) * System.Math.Sign(dx) == (y - (long)a.Y) * System.Math.Sign(dy)
            && System.Math.Min(a.X, b.X) <= x && x <= System.Math.Max(a.X, b.X)
            && System.Math.Min(a.Y, b.Y) <= y && y <= System.Math.Max(a.Y, b.Y);
    }

    // ---

    public void SetupBoard(board_2D_setup_script setup)
    {
        this.init();
        // Old objects are destroyed, and the arrays and the take-back stack are cleared, before
        // the new setup goes in. This keeps an earlier move from being taken back onto the new
        // position.
        foreach (GameObject boardObject in this.GetBoardObjectsAsList())
        {
            Destroy(boardObject);
        }
        System.Array.Clear(this.boardObjects, 0, this.boardObjects.Length);
        System.Array.Clear(this.pieces, 0, this.pieces.Length);
        this.moves.Clear();

        for (int i = 0; i < setup.pieces.Length; i++)
        {
            uint[] xy = BoardCoordinatesConverter.ConvertToXYFormat(setup.positions[i]);
            // Each entry is a fresh, activated copy parented to the board and put at its square's
            // centre. positions needs at least as many entries as pieces.
            GameObject boardObject = Instantiate(setup.pieces[i]) as GameObject;
            boardObject.SetActive(true);
            boardObject.transform.parent = this.transform;
            boardObject.transform.localPosition = this.GetCoordinates((int)xy[0], (int)xy[1]);
            this.place(xy[0], xy[1], boardObject);
        }
    }

    // Local position (in this board's transform) of the centre of square (x, y); squares outside the
    // board (e.g. -1 or 8) continue the grid.
    public Vector2 GetCoordinates(int x, int y)
    {
        this.init();
        // Spacing comes from squares (1,0) and (0,1) relative to (0,0). Example: origin (-3.5,
        // 3.5) and steps (1, -1) give (-4.5, 3.5) for (-1, 0), one square left of a8.
        Vector2 origin = this.squares[0, 0].transform.localPosition;
        float stepX = this.squares[1, 0].transform.localPosition.x - origin.x;
        float stepY = this.squares[0, 1].transform.localPosition.y - origin.y;
        return origin + new Vector2(x * stepX, y * stepY);
    }

    // Moves the object logically (no animation); the object on "to" is taken off the board.
    public void MakeMove(board_2D_position from, board_2D_position to)
    {
        // Both occupants are read before anything is written, so the captured object is kept for
        // TakeBack.
        MoveInfo move = new MoveInfo { from = from, to = to, moved = this.GetBoardObjectAt(from), captured = this.GetBoardObjectAt(to) };
        this.place(to.X, to.Y, move.moved);
        this.place(from.X, from.Y, null);
        this.moves.Push(move);
    }

    public void TakeBack()
    {
        // Stack.Pop throws when the stack is empty, for example after SetupBoard or
        // ClearLastMoveInformation.
        MoveInfo move = this.moves.Pop();
        this.place(move.from.X, move.from.Y, move.moved);
        this.place(move.to.X, move.to.Y, move.captured);
    }

    /// <summary>
    /// After this, earlier moves can no longer be taken back.
    /// </summary>
    public void ClearLastMoveInformation()
    {
        this.moves.Clear();
    }

    // Puts an object on a square (null empties it), e.g. a piece dropped on the board or taken off it.
    public void SetBoardObjectAt(board_2D_position position, GameObject boardObject)
    {
        // Nothing is pushed, so TakeBack does not undo this.
        this.place(position.X, position.Y, boardObject);
    }

    // Directions are seen from the given side: for white N is towards row 0, for black towards row 7.
    public string GetAdjoiningPosition(string position, Directions direction, bool black, int distance = 1)
    {
        board_2D_position from = new board_2D_position(position);
        int dx = 0, dy = 0;
        switch (direction)
        {
            case Directions.N: dy = -1; break;
            case Directions.NE: dx = 1; dy = -1; break;
            case Directions.NW: dx = -1; dy = -1; break;
            case Directions.S: dy = 1; break;
            case Directions.SE: dx = 1; dy = 1; break;
            case Directions.SW: dx = -1; dy = 1; break;
            case Directions.E: dx = 1; break;
            case Directions.W: dx = -1; break;
        }
        // Example: black, N, distance 1 from "e7" (4,1): sign is -1, so y = 1 + 1 = 2, giving
        // "e6". White from "e2" (4,6) gives "e3". Off the board the result is null. An unlisted
        // direction keeps dx and dy at 0 and returns the same square.
        int sign = black ? -distance : distance;
        long x = from.X + dx * sign, y = from.Y + dy * sign;
        return this.inside(x, y) ? BoardCoordinatesConverter.ConvertToChessNotation((uint)x, (uint)y) : null;
    }

    // --- board objects and pieces

    public GameObject GetBoardObjectAt(board_2D_position position)
    {
        this.init();
        // A position outside the board gives null rather than an index error.
        return this.inside(position.X, position.Y) ? this.boardObjects[position.X, position.Y] : null;
    }

    public GameObject GetBoardObjectByPositionInChessNotation(string position)
    {
        return this.GetBoardObjectAt(new board_2D_position(position));
    }

    public List<GameObject> GetBoardObjectsAsList()
    {
        return this.collect(this.boardObjects, (x, y) => true);
    }

    public chess_piece GetChessPieceAt(board_2D_position position)
    {
        this.init();
        return this.inside(position.X, position.Y) ? this.pieces[position.X, position.Y] : null;
    }

    public chess_piece GetChessPieceAt(string position)
    {
        return this.GetChessPieceAt(new board_2D_position(position));
    }

    public List<ExpectedChessPiece> FindAllPieces(chess_piece.Types type)
    {
        List<ExpectedChessPiece> result = new List<ExpectedChessPiece>();
        foreach (GameObject boardObject in this.FindAllPiecesObjects(type))
        {
            chess_piece piece = boardObject.GetComponent<chess_piece>();
            // positionOf scans the board again to find this same object's notation.
            result.Add(new ExpectedChessPiece(piece.type, piece.color, this.positionOf(boardObject)));
        }
        return result;
    }

    public List<GameObject> FindAllPiecesObjects(chess_piece.Types type)
    {
        return this.collect(this.boardObjects, (x, y) => this.pieces[x, y] != null && this.pieces[x, y].type == type);
    }

    public ExpectedChessPiece FindPiece(chess_piece.Types type)
    {
        List<ExpectedChessPiece> found = this.FindAllPieces(type);
        // The first match in row order, so rank 8 is searched first; null when none is found.
        return found.Count > 0 ? found[0] : null;
    }

    private string positionOf(GameObject boardObject)
    {
        for (uint y = 0; y < this.Height; y++)
        {
            for (uint x = 0; x < this.Width; x++)
            {
                // Compared by reference; the result is null when the object is not on the board.
                if (this.boardObjects[x, y] == boardObject) return BoardCoordinatesConverter.ConvertToChessNotation(x, y);
            }
        }
        return null;
    }

    // --- squares

    public GameObject GetSquare(uint columnID, uint rowID)
    {
        this.init();
        return this.inside(columnID, rowID) ? this.squares[columnID, rowID] : null;
    }

    public GameObject GetSquareByPositionInChessNotation(string position)
    {
        uint[] xy = BoardCoordinatesConverter.ConvertToXYFormat(position);
        return this.GetSquare(xy[0], xy[1]);
    }

    public List<GameObject> GetSquaresAsList()
    {
        return this.collect(this.squares, (x, y) => true);
    }

    public List<GameObject> GetSquaresInRow(uint rowID)
    {
        return this.collect(this.squares, (x, y) => y == rowID);
    }

    public List<GameObject> GetSquaresInColumn(uint columnID)
    {
        return this.collect(this.squares, (x, y) => x == columnID);
    }

    public List<GameObject> GetSquaresInDiagonalByPositionsInChessNotation(string initialPosition, string finalPosition)
    {
        return this.collect(this.squares, this.onDiagonal(initialPosition, finalPosition));
    }

    // --- highlight sprites ([column, row] of their squares; filled by board_2D_sprite_highlights_service)

    public GameObject[,] GetSquareHighlightSprites()
    {
        // The live array is returned, so a caller's writes change what this service holds.
        return this.squareHighlightSprites;
    }

    public GameObject GetSquareHighlightSprite(uint columnID, uint rowID)
    {
        // Unlike the other getters, this one does not call init.
        return this.inside(columnID, rowID) ? this.squareHighlightSprites[columnID, rowID] : null;
    }

    public List<GameObject> GetSquareHighlightSpritesAsList()
    {
        return this.collect(this.squareHighlightSprites, (x, y) => true);
    }

    public List<GameObject> GetSquareHighlightSpritesInRow(uint rowID)
    {
        return this.collect(this.squareHighlightSprites, (x, y) => y == rowID);
    }

    public List<GameObject> GetSquareHighlightSpritesInColumn(uint columnID)
    {
        return this.collect(this.squareHighlightSprites, (x, y) => x == columnID);
    }

    public List<GameObject> GetSquareHighlightSpritesInDiagonalByPositionsInChessNotation(string initialPosition, string finalPosition)
    {
        return this.collect(this.squareHighlightSprites, this.onDiagonal(initialPosition, finalPosition));
    }
}
