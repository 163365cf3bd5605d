/*
 * Works out why a king move was rejected by running the checks listed here through the abstract
 * handler base. A move to a square that is not adjacent gets the default king sound. A move that
 * leaves the king in check gets a second sound and briefly marks the target square with a sprite.
 * The check test plays the move on the board service and takes it back, so the board is unchanged
 * afterwards.
 */
using System.Collections.Generic;
using System.Collections; //ienumerator

public class king_invalid_move_handler : abstract_invalid_move_handler
{
    [UnityEngine.SerializeField]
    private chess_move_validator moveValidator;

    [UnityEngine.SerializeField]
    private board_2D_service boardService;

    [UnityEngine.SerializeField]
    private board_2D_sprite_highlights_service highlightService;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject highlightPrefab;

    [UnityEngine.SerializeField]
    private float highlightDuration = 2f;

    protected override List<abstract_invalid_move_handler.Checker> CreateCheckers()
    {
        return new List<abstract_invalid_move_handler.Checker>{ //порядок вызова обработчиков задается здесь
            new abstract_invalid_move_handler.Checker(IsMoveToNotIsAdjoiningPosition, GetDefaultSound(), null), //король ходит только в соседние клетки
            new abstract_invalid_move_handler.Checker(IsKingInCheck, "incorrect_moving_king2",
                e => { StartCoroutine(HighlightSquare(e)); }) //указанный ход подставит короля под шах
        };
    }

    protected override chess_piece.Types GetPieceType()
    {
        return chess_piece.Types.King;
    }

    protected override string GetDefaultSound()
    {
        return "incorrect_moving_king1";
    }

    private bool IsKingInCheck(move_pieces_service.MoveEventArgs e)
    {
        // The trial move has to be made before the check test and undone right after it. Without
        // TakeBack the board would stay in the trial position.
        boardService.MakeMove(e.From, e.To);
        bool res = check_in_check.kingInCheck(boardService, e.Piece.color.IsWhite(), moveValidator);
        boardService.TakeBack();
        return res;
    }

    private bool IsMoveToNotIsAdjoiningPosition(move_pieces_service.MoveEventArgs e)
    {
        return !BoardCoordinatesService.IsAdjoining(e.From, e.To);
    }

    /// <summary>
    /// Runs as a coroutine started from the checker callback. The sprite stays on the target square
    /// for highlightDuration seconds (2 by default) and is then removed from that same square.
    /// </summary>
    private IEnumerator HighlightSquare(move_pieces_service.MoveEventArgs e)
    {
        highlightService.HighlightSquareWithSprite(e.To.X, e.To.Y, highlightPrefab);
        yield return new UnityEngine.WaitForSeconds(highlightDuration);
        highlightService.RemoveSpriteHighlightForSquare(e.To.X, e.To.Y);
    }
}
