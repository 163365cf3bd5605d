using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turn loop for the pawns game. Player input is on only during white's turn, and the other side's
/// computed move is played here.
/// </summary>
public class pawns_chessgame : AbstractEpisode
{
    [SerializeField] private GameObject yesNoWindowPrefab;
    [SerializeField] private List<GameObject> whatToDisableIfSkipAndLost;

    [SerializeField] private board_2D_objects_service objects_service;
    [SerializeField] private move_pieces_service move_service;
    [SerializeField] private board_2D_setup_script initialSetup;
    [SerializeField] private ChessMoveDecisionMaker decisionMakerScript;
    [SerializeField] private visual_manager visualManager;
    [SerializeField] private string queenCapturedAllSound;

    // ---

    private bool currentWhite = true;
    private bool currentMoveComplete = true;
    private bool queenIsCaptured = false;
    private bool restarted = false;
    private bool playerIsWinner = false;
    private bool doRestart = false;

    // ---

    private void Start()
    {
        this.objects_service.MoveCompleted += this.HandleCurrentMoveCompleted;
        this.objects_service.PieceCaptured += this.HandlePieceCaptured;

        // Input stays off until the first Update turn turns it on for white.
        this.move_service.enabled = false;
    }

    // ---

    private void HandlePieceCaptured(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        // queenIsCaptured is set only by a CHECK_TO_BLACK decision and cleared at the start of
        // every turn, so only a capture before the next decision counts.
        if (this.queenIsCaptured)
        { 
            this.restart();
        }
    }

    // ---

    private void restart()
    {
        this.restarted = true;
    }

    // ---

    private void OnOKWindow(object sender, System.EventArgs args)
    {
        // A replay always counts as not won, so answering No after it hides
        // whatToDisableIfSkipAndLost.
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

    private void HandleCurrentMoveCompleted(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        this.currentMoveComplete = true;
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

            // Reached only after OK. The board is rebuilt and white moves first again.
            this.objects_service.boardService.SetupBoard(this.initialSetup);
            this.currentMoveComplete = true;
            this.currentWhite = true;
            this.doRestart = false;
            this.restarted = false;
            return;
        }

        // ---

        // Если текущий ход ещё не закончен, то просто ждём
        if (!this.currentMoveComplete)
        {
            return;
        }

        // ---

        this.queenIsCaptured = false;

        // Если ход окончен, преступим к совершению следующего хода
        ChessMoveDecision decision = this.decisionMakerScript.getNextMove(this.currentWhite);
        // Every ending sets playerIsWinner before restart(), because OnNOWindow reads it to decide
        // what to hide.
        if (decision.gameState == ChessMoveDecision.GameState.MATE_TO_BLACK)
        {
            this.playerIsWinner = true; // если "игрок" победил
            this.restart();
            return;
        }

        else if(decision.gameState == ChessMoveDecision.GameState.MATE_TO_WHITE)
        {
            this.playerIsWinner = false;

            // The prompt waits for this sound, since Update holds while visualManager is playing.
            this.visualManager.play(this.queenCapturedAllSound, 0.0f, float.MaxValue);
            this.restart();
            return;
        }

        else if (decision.gameState == ChessMoveDecision.GameState.CHECK_TO_BLACK)
        {
            this.playerIsWinner = true;

            // This ends the round at once as a win. The flag also makes a capture event before the
            // next turn call restart() again, which only sets restarted once more.
            this.queenIsCaptured = true;
            this.restart();
            return;
        }

        // ---

        else if (decision.noMoves)
        {
            this.playerIsWinner = false; // Если программа не смогла найти ни одного подходящего хода, то игрок проиграл
            this.restart();
            return;
        }

        // ---

        // Выставляем возможность совершать ходы в зависимости от того, ход фигурок или королевы
        this.move_service.enabled = this.currentWhite;

        // Если сейчас идёт ход фигурок, то совершаем его
        if (!this.currentWhite)
        {
            this.objects_service.MoveObjectFromSquareToSquare(decision.fromPosition, decision.toPosition);
        }

        // The turn passes only on MoveCompleted. Until then Update returns at the
        // currentMoveComplete check.
        this.currentWhite = !this.currentWhite;
        this.currentMoveComplete = false;
    }
}
