/*
 * When enabled, highlights the draggable pieces that are not yet on a target square, together with
 * the target squares that still expect a piece, and then marks itself finished. When disabled, it
 * removes those highlights. The highlight list lives only between enable and disable.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class activity_32_hint : AbstractHint
{
    [SerializeField] private expected_chess_pieces_script expectedPieceScript;
    [SerializeField] private board_2D_service boardService;

    [SerializeField] private GameObject[] pieces;
    [SerializeField] private string[] positions;
    private List<IGameObjectHighlight> highlightedObjects;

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

    public static activity_32_hint AddToGameObject(GameObject gameObject,
                                                            expected_chess_pieces_script expectedPieceScript,
                                                            board_2D_service boardService,
                                                            GameObject[] pieces,
                                                            string[] positions,
                                                            float delayToDisable,
                                                            bool enabled = false
                                                            )
    {
        activity_32_hint hint = gameObject.AddComponent<activity_32_hint>();
        hint.expectedPieceScript = expectedPieceScript;
        hint.boardService = boardService;
        // The arrays are stored by reference, not copied.
        hint.pieces = pieces;
        hint.positions = positions;
        hint.delayToDisable = delayToDisable;
        // The component is disabled by default, so no highlighting happens until something enables
        // it.
        hint.enabled = enabled;

        return hint;
    }

    // ---

    protected override void OnEnabled()
    {
        List<GameObject> notExpectedPieces = this.pieces.ToList();
        List<GameObject> expectedBoardObjects = new List<GameObject>();

        // Example with targets a1 and b1, where a correct piece already stands on a1: the b1
        // square is highlighted, and the piece on a1 is dropped from the list of pieces, so it is
        // not highlighted.
        foreach (string pos in this.positions)
        {
            // Убираем ту фигурку, которая уже стоит на нужной позиции.
            if (this.expectedPieceScript.IsSquareExpectingChessPiece(pos))
            {
                GameObject square = this.boardService.GetSquareByPositionInChessNotation(pos);
                expectedBoardObjects.Add(square);
            }
            else
            {
                GameObject board = this.boardService.GetBoardObjectByPositionInChessNotation(pos);
                // List.Remove does nothing when the object on that square is not one of `pieces`.
                notExpectedPieces.Remove(board);
            }
        }

        // Поиск компонентов для выделения
        this.highlightedObjects = new List<IGameObjectHighlight>();
        // Every object is checked for IGameObjectHighlight before any highlighting starts. A
        // missing component therefore throws before anything is lit.
        foreach (GameObject item in notExpectedPieces.Concat(expectedBoardObjects))
        {
            IGameObjectHighlight highlight = item.GetInterface<IGameObjectHighlight>();

            if (highlight == null)
            {
                throw new UnityEngine.UnityException("IGameObjectHighlight component is required in " + item.name);
            }

            this.highlightedObjects.Add(highlight);
        }

        // Выделяем найденные объекты
        foreach (IGameObjectHighlight item in this.highlightedObjects)
        {
            item.Highlight();
        }

        // The hint counts as finished as soon as its highlights are shown.
        this.IsFinished = true;
    }

    // ---

    protected override void OnDisabled()
    {
        // Выключаем подсветку и очищаем список
        foreach(IGameObjectHighlight item in this.highlightedObjects)
        {
            item.RemoveHighlight();
        }

        this.highlightedObjects = null;
    }
}
