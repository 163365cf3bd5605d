using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queen game. Black moves first, played by the computer, and player input is on only during
/// white's turn. The colours of every board piece are swapped after each board setup.
/// </summary>
public class queen_chessgame : AbstractEpisode
{
    [SerializeField] private GameObject yesNoWindowPrefab;
    [SerializeField] private List<GameObject> whatToDisableIfSkipAndLost;

    [SerializeField] private board_2D_objects_service objects_service;
    [SerializeField] private move_pieces_service move_service;
    [SerializeField] private board_2D_setup_script initialSetup;
    [SerializeField] private ChessMoveDecisionMaker decisionMakerScript;
    [SerializeField] private visual_manager visualManager;
    [SerializeField] private string queenCapturedSound;
    [SerializeField] private string queenLostGameSound;

    // ---

    private bool currentWhite = false;
    private bool currentMoveComplete = true;
    private bool firstMove = true;
    private bool queenCaptured = false;
    private bool restarted = false;
    private bool queenLost = false;
    private bool playerIsWinner = false;
    private bool doRestart = false;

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

    private void Start()
    {
        // Reseeds Unity's generator on every start, so the computer's choices can differ between
        // runs.
        UnityEngine.Random.seed = UnityEngine.Random.Range(0, System.Guid.NewGuid().GetHashCode());

        this.objects_service.MoveCompleted += this.HandleCurrentMoveCompleted;
        this.objects_service.PieceCaptured += this.HandlePieceCaptured;

        this.move_service.enabled = false;

        // The colours are swapped once after the scene's own setup, and again after each
        // SetupBoard in Update, so both boards match.
        FixMeSwitchChessColors(this.objects_service);
    }

    // ---

    private void HandlePieceCaptured(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        // queenCaptured is set only by a CHECK_TO_BLACK decision and cleared each turn, so only a
        // capture during the move that follows ends the round.
        if (this.queenCaptured)
        {
            // With an empty sound id nothing plays, and the replay prompt appears on the next
            // Update.
            if (this.queenCapturedSound != string.Empty)
            {
                this.visualManager.play(this.queenCapturedSound, 0.0f, float.MaxValue);
            }

            this.playerIsWinner = false;
            this.restart();
        }
    }

    // ---

    public static void FixMeSwitchChessColors(board_2D_objects_service objects_service)
    {
        foreach (GameObject obj in objects_service.boardService.GetBoardObjectsAsList())
        {
            chess_piece piece = obj.GetComponent<chess_piece>();
            // White and Black swap, and any other value becomes White. Every board object must
            // carry a chess_piece, or piece is null here.
            piece.color = piece.color == chess_piece.Colors.White ? chess_piece.Colors.Black : chess_piece.Colors.White;
        }
    }

    // ---

    private void restart()
    {
        // firstMove is set again so that a replay starts with the same first-move rules.
        this.firstMove = true;
        this.restarted = true;
    }

    // ---

    private void HandleCurrentMoveCompleted(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        this.currentMoveComplete = true;

        // queenLost comes from a MATE_TO_BLACK decision. The loss is reported only once that move
        // has completed.
        if (this.queenLost)
        {
            this.playerIsWinner = false;

            this.visualManager.play(this.queenLostGameSound, 0.0f, float.MaxValue);
            this.restart();
        }
    }

    // ---

    private void OnOKWindow(object sender, System.EventArgs args)
    {
        this.playerIsWinner = false;
        this.doRestart = true;
    }

    // ---

    private void OnNOWindow(object sender, System.EventArgs args)
    {
        if (!this.playerIsWinner)
        {
            foreach (GameObject obj in this.whatToDisableIfSkipAndLost)
            {
                obj.SetActive(false);
            }
        }

        this.FinishEpisode();
    }

    // ---

    private void Update()
    {
        // Если есть какое-то действующее окно, то ничего не делать, ждём з-я и не делаем ничего
        if (yes_no_window.instantiated())
        {
            return;
        }

        // Если мы должны рестартнуть, но звук ещё воспроизводится, то ждём
        if (this.restarted && this.visualManager.isPlaying())
        {
            return;
        }

        // Если звук воспроизводиться не будет или уже перестал воспроизводиться, то надо спросить, что делать дальше
        if (this.restarted && !this.visualManager.isPlaying())
        {
            // Если решение о рестарте ещё не принято, то выключаем играбельность и ждём, когда что-то решат с окном
            if (!this.doRestart)
            {
                this.move_service.enabled = false;
                yes_no_window.create(this.yesNoWindowPrefab, this.OnOKWindow, this.OnNOWindow, this.visualManager, true);
                return;
            }

            this.objects_service.boardService.SetupBoard(this.initialSetup);
            this.currentMoveComplete = true;
            // Black opens again, as the field's initial value does, and the colours are swapped
            // again after SetupBoard, as in Start.
            this.currentWhite = false;
            FixMeSwitchChessColors(this.objects_service);
            this.restarted = false;
            this.doRestart = false;
            return;
        }

        // ---

        // Если текущий ход ещё не закончен, то просто ждём
        if (!this.currentMoveComplete)
        {
            return;
        }

        this.queenCaptured = this.queenLost = false;
        // This is published before getNextMove. firstMove stays true through black's opening move
        // and the white decision after it.
        pawn_group_move.firstMove = this.firstMove;

        // Если ход окончен, преступим к совершению следующего хода
        ChessMoveDecision decision = this.decisionMakerScript.getNextMove(this.currentWhite);
        // firstMove is cleared only after the first white decision, so two decisions see it as
        // true.
        if (this.firstMove && this.currentWhite)
        {
            this.firstMove = false;
        }

        // Unlike noMoves, these states do not return. The chosen move is still played, and the
        // round ends from the capture or move-completed handler.
        if (decision.gameState == ChessMoveDecision.GameState.CHECK_TO_BLACK)
        {
            this.playerIsWinner = false; // если на нас было совержено нападение, то возвращаемся в начало | 0.

            this.queenCaptured = true;
        }
        else if (decision.gameState == ChessMoveDecision.GameState.MATE_TO_BLACK)
        {
            this.playerIsWinner = false; // Если на нас был совершён мат,  то возвращаемся в начало | 0. [здесь касаемся эпизода, когда из-за неправильного хода защитника и мата может случиться резкое окончание]

            this.queenLost = true;
        }
        else if (decision.noMoves)
        {
            // A decision with noMoves counts as a win for the player.
            this.playerIsWinner = true;
            this.restart();
            return;
        }

        // Выставляем возможность совершать ходы в зависимости от того, ход игрока или AI
        this.move_service.enabled = this.currentWhite;

        // Если сейчас идёт ход AI, то совершаем его
        if (!this.currentWhite)
        {
            this.objects_service.MoveObjectFromSquareToSquare(decision.fromPosition, decision.toPosition);
        }

        // The turn passes only after MoveCompleted sets currentMoveComplete again.
        this.currentWhite = !this.currentWhite;
        this.currentMoveComplete = false;
    }
}
