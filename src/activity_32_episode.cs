/*
 * Builds the exercise as one ordered list of child episodes: a round where white pieces of
 * `pieceType` go onto the configured squares, a round where black pieces go onto the same squares
 * mirrored top to bottom, and then removal of arrows, clearing of highlights and a completion
 * sound. Each child episode is added as a component on this game object. `prepareEpisodes` builds
 * one round: highlight the targets, place an arrow at the rightmost target, play the round's
 * sound, set a hint, wait for the expected pieces, then clear hints. A success handler on the
 * round's expected-pieces script moves the arrow to the next square that still needs a piece.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class activity_32_episode : consecutive_episodes_group
{
    [SerializeField] private visual_manager visualManager;

    [SerializeField] private board_2D_sprite_highlights_service highlightService;
    [SerializeField] private board_2D_arrows_service arrowService;
    [SerializeField] private expected_chess_pieces_script expectedScriptForWhite;
    [SerializeField] private expected_chess_pieces_script expectedScriptForBlack;
    /// <summary>
    /// One piece type serves both rounds, and only the white squares are configured, since the
    /// black squares are derived from them.
    /// </summary>
    [SerializeField] private chess_piece.Types pieceType;
    [SerializeField] private List<string> expectedPositionsForWhite;
    [SerializeField] private string soundForWhite;
    [SerializeField] private string soundForBlack;
    [SerializeField] private string completeSound;
    [SerializeField] private GameObject highlightPrefab;
    [SerializeField] private board_2D_service boardService;
    [SerializeField] private GameObject draggablePiecesParent;
    [SerializeField] private prefab_by_direction_map arrowMap;

    // ---

    private string failedTrySound = "try_again";

    // ---

    /// <summary>
    /// Мы пытаемся обмануть компилятор (iOS/AOT), чтобы он нашёл все классы/методы/интерфейсы,
    /// <br/> => которые необходимо создать на этапе выполнения.
    /// </summary>
    private void __I_AM_IOS_LINQ_HACK_FUNC()
    {
        List<int> i = new List<int>();
    }

    // ---

    protected override void BeforeStart()
    {
        List<AbstractEpisode> whiteEpisodes = this.prepareEpisodes(
            this.expectedPositionsForWhite,
            this.soundForWhite,
            this.positionsToExpectedChessPieces(this.expectedPositionsForWhite, this.pieceType, chess_piece.Colors.White),
            this.expectedScriptForWhite,
            this.findDraggableChessPieces(chess_piece.Colors.White)
            );

        // Each black target is its white square with the row index y replaced by 7 - y, so a
        // square in row 1 maps to row 6 and keeps its column.
        List<string> expectedPositionsForBlack = this.whiteToBlackPositions(this.expectedPositionsForWhite);
        List<AbstractEpisode> blackEpisodes = this.prepareEpisodes(
            expectedPositionsForBlack,
            this.soundForBlack,
            this.positionsToExpectedChessPieces(expectedPositionsForBlack, this.pieceType, chess_piece.Colors.Black),
            this.expectedScriptForBlack,
            this.findDraggableChessPieces(chess_piece.Colors.Black)
            );

        // The cleanup episodes run only after both rounds, because they come last in the
        // concatenated array.
        board_arrow_episode removeAllArrows = board_arrow_episode.addToGameObject(
            this.gameObject,
            this.arrowService,
            board_arrow_episode.Mode.RemoveAll,
            Directions.N,
            null,
            null,
            false
            );

        highlight_squares_episode clearHighlights = highlight_squares_episode.addToGameObject(
            this.gameObject,
            this.highlightService,
            highlight_squares_episode.Mode.Clear,
            null,
            null,
            null,
            false,
            null
            );

        play_sound completeSound = play_sound.addToGameObject(this.gameObject, this.completeSound, this.visualManager, false, false);

        List<AbstractEpisode> finalizeEpisodes = new List<AbstractEpisode>() { removeAllArrows, clearHighlights, completeSound, };

        // The order of this array is the order of the exercise: white round, then black round,
        // then cleanup.
        this.episodes = whiteEpisodes.Concat(blackEpisodes).Concat(finalizeEpisodes).ToArray();
    }

    // ---

    private string whiteToBlackPosition(string position)
    {
        uint[] positionInXYFormat = BoardCoordinatesConverter.ConvertToXYFormat(position);
        // The XY form is split into column [0] and row [1]; only the row is mirrored, so a square
        // at (2, 1) becomes (2, 6).
        return BoardCoordinatesConverter.ConvertToChessNotation(positionInXYFormat[0], 7u - positionInXYFormat[1]);
    }

    // ---

    private List<string> whiteToBlackPositions(List<string> positions)
    {
        List<string> result = new List<string>();
        // Input order is kept, so the i-th black target always matches the i-th white target.
        foreach(string pos in positions)
        {
            result.Add(this.whiteToBlackPosition(pos));
        }

        return result;
    }

    // ---

    private List<ExpectedChessPiece> positionsToExpectedChessPieces(List<string> positions, chess_piece.Types type, chess_piece.Colors color)
    {
        List<ExpectedChessPiece> result = new List<ExpectedChessPiece>();
        foreach (var value in positions)
        {
            result.Add(new ExpectedChessPiece(type, color, value));
        }

        return result;
    }

    // ---

    private List<AbstractEpisode> prepareEpisodes(
        List<string> expectedPositions,
        string sound,
        List<ExpectedChessPiece> expectedPieces, 
        expected_chess_pieces_script expectedChessPiecesScript,
        List<GameObject> draggablePieces
        )
    {
        // Создание дочерних эпизодов
        highlight_squares_episode highlight = highlight_squares_episode.addToGameObject(
            this.gameObject,
            this.highlightService,
            highlight_squares_episode.Mode.Several,
            null,
            null,
            this.highlightPrefab,
            true,
            expectedPositions
            );

        // After the right-to-left sort, element 0 is a square with the largest X, so the first
        // arrow marks the rightmost target. An empty position list makes this index throw.
        board_2D_position hightestSquare = this.sortPositionsRightToLeft(expectedPositions)[0];
        Directions hightestArrowDirection = this.getDirectionByPosition(hightestSquare);
        GameObject hightestArrow = this.getArrowByDirection(hightestArrowDirection);
        board_arrow_episode showCircle = board_arrow_episode.addToGameObject(
            this.gameObject,
            this.arrowService,
            board_arrow_episode.Mode.Add,
            hightestArrowDirection,
            hightestSquare.PosInChessNotation,
            hightestArrow,
            true
            );

        play_sound sayWhoMoves = play_sound.addToGameObject(this.gameObject, sound, this.visualManager, true, false);
        // The hint gets the round's draggable pieces and its target squares; 3.0f becomes its
        // `delayToDisable`.
        activity_32_hint righPieces = activity_32_hint.AddToGameObject(
            this.gameObject,
            expectedChessPiecesScript,
            this.boardService,
            draggablePieces.ToArray(),
            expectedPieces.Select(x => x.position).ToArray(),
            3.0f,
            false
            );

        // The two set_hint episodes sit before and after `wrongMove` in the returned list, so the
        // hint is set only around the wait for a correct placement.
        set_hint_episode enableHintInterruptor = set_hint_episode.AddSetHintsToGameObject(this.gameObject, new AbstractHint[] { righPieces });

        // This episode has no factory like the others, so it is added directly and its public
        // fields are filled in.
        expected_chess_pieces_episode wrongMove = this.gameObject.AddComponent<expected_chess_pieces_episode>();
        wrongMove.expectedChessPieces = expectedPieces;
        wrongMove.expectedChessPiecesScript = expectedChessPiecesScript;
        wrongMove.failedTrySoundID = this.failedTrySound;
        wrongMove.visualManager = this.visualManager;

        set_hint_episode disableHintInterruptor = set_hint_episode.AddClearHintsToGameObject(this.gameObject);

        // Подписываемся на событие успеха, при котором нам надо переместить стрелочку на следующую позицию
        System.EventHandler trySucceededProcessing = null;
        // The handler is declared as null first so the lambda can refer to itself and unsubscribe.
        trySucceededProcessing = (sender, e) =>
        {
            List<board_2D_position> positions = this.sortPositionsRightToLeft(expectedPositions);
            // Despite its name, `firstPositonWithoutBoardObject` is the first square in
            // right-to-left order that the script still reports as expecting a piece.
            board_2D_position firstPositonWithoutBoardObject = positions.FirstOrDefault(p => expectedChessPiecesScript.IsSquareExpectingChessPiece(p.PosInChessNotation));
            // When no square is still expecting a piece, the round is done. The handler then
            // detaches itself and leaves the last arrow, which the final RemoveAll episode clears.
            if (firstPositonWithoutBoardObject == null)
            {
                expectedChessPiecesScript.TrySucceeded -= trySucceededProcessing;
                return;
            }
            
            Directions arrowDirection = this.getDirectionByPosition(firstPositonWithoutBoardObject);
            // Every arrow is removed before the new one is created, so only one arrow shows at a
            // time.
            this.arrowService.RemoveAllArrows();
            this.arrowService.CreateArrow(firstPositonWithoutBoardObject.PosInChessNotation, arrowDirection, this.getArrowByDirection(arrowDirection));
        };

        // The subscription is made while the episodes are being built, not when this round begins.
        expectedChessPiecesScript.TrySucceeded += trySucceededProcessing;

        return new List<AbstractEpisode>()
        {
            highlight, showCircle, sayWhoMoves, enableHintInterruptor, wrongMove, disableHintInterruptor,
        };
    }

    // ---

    private List<GameObject> findDraggableChessPieces(chess_piece.Colors color)
    {
        List<GameObject> result = new List<GameObject>();

        // Enumerating a Transform yields only its direct children, so pieces nested deeper are not
        // found.
        foreach (Transform tr in this.draggablePiecesParent.transform)
        {
            chess_piece piece = tr.GetComponent<chess_piece>();
            if (piece != null && piece.color == color)
            {
                result.Add(tr.gameObject);
            }
        }

        return result;
    }

    // ---

    private Directions getDirectionByPosition(board_2D_position position)
    {
        // The board is split into quadrants at 4 on each axis. For example, (5, 2) gives SE, (2,
        // 6) gives NW and (6, 6) falls through to NE.
        if (position.X >= 4 && position.Y < 4)
        {
            return Directions.SE;
        }
        else if (position.X < 4 && position.Y < 4)
        {
            return Directions.SW;
        }
        else if (position.X < 4 && position.Y >= 4)
        {
            return Directions.NW;
        }

        return Directions.NE; //   X >= 4 && Y >= 4
    }

    // ---

    private GameObject getArrowByDirection(Directions direction)
    {
        return this.arrowMap.GetObject(direction);
    }

    // ---

    private List<board_2D_position> sortPositionsRightToLeft(List<string> positions)
    {
        List<board_2D_position> result = new List<board_2D_position>(board_2D_position.FromStringList(positions));
        // List.Sort does not keep the original order of elements that compare equal, so squares in
        // the same column can come out in any order.
        result.Sort(this.Compare);

        return result;
    }

    // ---

    public int Compare(board_2D_position a, board_2D_position b)
    {
        // Sorts by X in descending order and ignores Y. For example, a.X = 6 and b.X = 3 returns
        // -1, so 6 comes first, and equal X returns 0.
        if (a.X > b.X)
        {
            return -1;
        }
        else if (a.X == b.X)
        {
            return 0;
        }

        return 1; // if a.X < b.X
    }
}
