/*
 * Runs a pawn-soccer match on the chess board between the player and a move decision maker. A pawn
 * that reaches the first or last row becomes a ball and rolls into a free cell beyond that goal
 * line. Update drives the turns once the previous move has completed. It asks the decision maker
 * for a move, then either gives the turn to the player through move_service or plays the
 * computer's move itself, and it ends the game when no move remains. The board's move-started and
 * move-completed events detect and score goals. A yes/no window or the end of the episode follows
 * each game.
 */
using UnityEngine; //MonoBehaviour
using System.Collections.Generic; //List<>
using System;

public class pawn_soccer_chessgame : AbstractEpisode
{
    [SerializeField]
    private bool playerStartsWithWhite = true;
    [SerializeField]
    private GameObject yesNoWindowPrefab;
    [SerializeField]
    private List<AbstractEpisode> episodesToDisableWhenSkip;
    [SerializeField]
    private RuntimeAnimatorController pawnToBallController;
    /// <summary>
    /// initialSetup records which of the two setups is on the board. currentWhite alternates each
    /// turn, and the player is on move when it equals currentPlayerSideWhite.
    /// </summary>
    private bool initialSetup = true, currentWhite = true;
    [SerializeField]
    private GameObject ballPrefab;
    /// <summary>
    /// One flag per column beyond each goal line. A flag is set once a ball lies there, so later
    /// balls are placed in other columns.
    /// </summary>
    bool[] topCells = new bool[8];
    bool[] bottomCells = new bool[8];
    /// <summary>
    /// currentMoveComplete holds Update back until the board reports that the last move has
    /// finished. goalHandled is false only while a scored ball is being moved off the board.
    /// </summary>
    private bool firstMove = true, currentMoveComplete = true, goalHandled = true;
    [SerializeField]
    private board_2D_objects_service objects_service;
    [SerializeField]
    private move_pieces_service move_service;
    [SerializeField]
    private board_2D_setup_script initialSetupScript;
    [SerializeField]
    private board_2D_setup_script mirroredSetupScript;
    public ChessMoveDecisionMaker decisionMakerScript;
    [SerializeField]
    private visual_manager visualManager;
    [SerializeField]
    private string tryAgainResourceName;
    [SerializeField]
    private bool switchSidesIfPlayerLost = false;
    [SerializeField]
    private bool warmup = false, warmupNeedsGoal = false;
    List<GameObject> ballsToDestroyAtEnd = new List<GameObject>();
    int playerScore = 0, AIScore = 0;
    bool currentPlayerSideWhite = true, restarted = false;
    /// <summary>
    /// The pending goal: the pawn object, its square, and the off-board cell it goes to, which is
    /// row -1 past the top goal and row 8 past the bottom one.
    /// </summary>
    GameObject scoredObject = null;
    board_2D_position scoredPos;
    int_vector2 scoredTargetPos;
    bool gateTopGoal = false, playerWinsTheGame = false;
    bool restartSilent = false;

    void Start()
    {
        for (int i = 0; i < 8; i++)
            topCells[i] = bottomCells[i] = false;
        currentPlayerSideWhite = playerStartsWithWhite;
        objects_service.MoveCompleted += HandleCurrentMoveCompleted;
        objects_service.MoveStarted += HandleCurrentMoveStarted;
        // Player input stays off until Update hands the player a turn.
        move_service.enabled = false;
        // A player who starts with black gets the mirrored setup with colors switched, and
        // initialSetup is set to false to record that.
        if (!playerStartsWithWhite)
        {
            initialSetup = false;
            objects_service.boardService.SetupBoard(mirroredSetupScript);
            queen_chessgame.FixMeSwitchChessColors(objects_service);
        }
        else
        {
            objects_service.boardService.SetupBoard(initialSetupScript);
        }
        soccer_move_search.reset();
    }

    /// <summary>
    /// Plays the try-again clip unless restartSilent is set. It then sets restarted so Update waits
    /// for the clip to end before rebuilding the board, and re-arms firstMove for the search.
    /// </summary>
    private void restart()
    {
        if (tryAgainResourceName != string.Empty && !restartSilent)
        {
            restartSilent = false;
            visualManager.play(tryAgainResourceName, 0, float.MaxValue);
        }
        soccer_move_search.reset();
        move_service.enabled = false;
        firstMove = true;
        restarted = true;
    }

    private void HandleCurrentMoveStarted(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        // Detection is skipped while a goal is pending, so the ball's own off-board move is not
        // scored again.
        if (scoredObject)
            return;
        // A pawn on row 0 or 7 is a goal. Row 0 is the top goal: it is later credited to the
        // player and adds 1 to the search's goals difference, while row 7 subtracts 1.
        bool goal = objects_service.boardService.GetChessPieceAt(e.To).type == chess_piece.Types.Pawn && (e.To.Y == 0 || e.To.Y == 7);
        if (goal)
        {
            scoredObject = objects_service.boardService.GetChessPieceAt(e.To).gameObject;
            animatePawnToBall(scoredObject);
            scoredPos = e.To;
            gateTopGoal = scoredPos.Y == 0;
            scoredTargetPos = new int_vector2((int)(scoredPos.X), gateTopGoal ? -1 : 8);
            soccer_move_search.goals_difference += gateTopGoal ? 1 : -1;
            recalculateGoalPos(gateTopGoal);
        }
    }

    /// <summary>
    /// If the goal's column already holds a ball, scans outward by growing distance and tries the
    /// left side before the right. For example, with column 3 taken and target 3: if column 2 is
    /// free, i becomes -1 and the target is 2. If column 2 is taken and 4 is free, i stays 1 and
    /// the target is 4.
    /// </summary>
    private void recalculateGoalPos(bool topGoal)
    {
        bool[] goalCells = topGoal ? topCells : bottomCells;
        if (goalCells[scoredTargetPos.X])
        {
            int i = 1;
            for (; i < 8; i++)
            {
                if (scoredTargetPos.X - i >= 0 && !goalCells[scoredTargetPos.X - i])
                {
                    i = i * (-1);
                    break;
                }
                else if (scoredTargetPos.X + i <= 7 && !goalCells[scoredTargetPos.X + i])
                {
                    break;
                }
            }
            scoredTargetPos = new int_vector2(scoredTargetPos.X + i, scoredTargetPos.Y);
        }
    }

    /// <summary>
    /// Adds the animator only once per pawn and plays the goal sound at that moment. The animator
    /// stays disabled until Update fires the ball transformation.
    /// </summary>
    private void animatePawnToBall(GameObject pawn)
    {
        if (pawn && pawn.GetComponent<Animator>() == null)
        {
            visualManager.playSoundEffect("game_room_goal", 0.25f);
            Animator pawn_animator = pawn.AddComponent<Animator>();
            pawn_animator.runtimeAnimatorController = pawnToBallController;
            pawn_animator.enabled = false;
        }
    }

    /// <summary>
    /// Scores only when the ball's off-board move completes, because goalHandled is cleared only
    /// when Update starts that move. A top goal credits the player and a bottom goal the AI. The
    /// column is then marked as taken, and the pawn is replaced by a ball instance that is removed
    /// when the game ends.
    /// </summary>
    private void HandleCurrentMoveCompleted(object sender, board_2D_objects_service.MoveEventArgs e)
    {
        currentMoveComplete = true;
        if (scoredObject && !goalHandled)
        {
            goalHandled = true;
            if (gateTopGoal)
            {
                playerScore++;
                topCells[scoredTargetPos.X] = true;
            }
            else
            {
                AIScore++;
                bottomCells[scoredTargetPos.X] = true;
            }
            GameObject goal_pawn = Instantiate(ballPrefab, scoredObject.transform.position, Quaternion.identity) as GameObject;
            ballsToDestroyAtEnd.Add(goal_pawn);
            Destroy(scoredObject);
            scoredObject = null;
            objects_service.boardService.ClearLastMoveInformation();
        }
    }

    /// <summary>
    /// After a loss, declining also deactivates the listed episodes before finishing. After a win
    /// it only finishes.
    /// </summary>
    private void OnNoChosen(object sender, System.EventArgs the_event)
    {
        if (!playerWinsTheGame)
            foreach (AbstractEpisode episode in episodesToDisableWhenSkip)
            {
                episode.gameObject.SetActive(false);
            }
        FinishEpisode();
    }

    private void OnOKChosen(object sender, System.EventArgs the_event)
    {
        // After a win, accepting restarts without the try-again clip.
        restartSilent = playerWinsTheGame;
        playerWinsTheGame = false;
        restart();
    }

    void Update()
    {
        // Nothing moves on while the yes/no window is open.
        if (yes_no_window.instantiated())
            return;
        // After a restart, waits for the try-again clip to finish. It then removes the balls,
        // clears the goal cells and sets up the board again. When switchSidesIfPlayerLost is set,
        // each restart swaps both the setup and the player's side.
        if (restarted && visualManager.isPlaying())
        {
            return;
        }
        if (restarted && !visualManager.isPlaying())
        {
            foreach (GameObject g in ballsToDestroyAtEnd)
            {
                Destroy(g);
            }
            for (int i = 0; i < 8; i++)
                topCells[i] = bottomCells[i] = false;
            if (switchSidesIfPlayerLost)
            {
                initialSetup = !initialSetup;
                if (initialSetup)
                {
                    objects_service.boardService.SetupBoard(initialSetupScript);
                }
                else
                {
                    objects_service.boardService.SetupBoard(mirroredSetupScript);
                    queen_chessgame.FixMeSwitchChessColors(objects_service);

                }
                currentPlayerSideWhite = !currentPlayerSideWhite;
            }
            else
            {
                if (playerStartsWithWhite)
                {
                    objects_service.boardService.SetupBoard(initialSetupScript);
                }
                else
                {
                    objects_service.boardService.SetupBoard(mirroredSetupScript);
                    queen_chessgame.FixMeSwitchChessColors(objects_service);

                }
            }
            currentMoveComplete = true;
            currentWhite = true;
            AIScore = 0;
            playerScore = 0;
            restarted = false;
            return;
        }
        if (!currentMoveComplete)
            return;
        // The search receives the first-move flag before each query. The flag is cleared after the
        // first query made on the computer's turn.
        soccer_move_search.firstMove = firstMove;
        ChessMoveDecision move = decisionMakerScript.getNextMove(currentPlayerSideWhite ? currentWhite : !currentWhite);
        if (firstMove)
        {
            if (currentPlayerSideWhite && !currentWhite || !currentPlayerSideWhite && currentWhite)
            {
                firstMove = false;
            }
        }

        // The game ends when no move exists and no goal is pending. Every ending removes the balls
        // and turns player input off, and a yes/no window opens if its prefab is set.
        if (move.noMoves && scoredObject == null)
        {
            if (warmup)
            {
                // In warmup the player wins by outscoring the AI, or, when no goal is required, by
                // conceding none. The player never wins while their own side is mated. For
                // example, 0:0 with warmupNeedsGoal false is a win unless the player is mated.
                // Without a window, a win finishes the episode and a loss restarts it.
                bool player_win = (AIScore < playerScore || !warmupNeedsGoal && AIScore == 0) && !(move.gameState == (currentPlayerSideWhite ? ChessMoveDecision.GameState.MATE_TO_WHITE : ChessMoveDecision.GameState.MATE_TO_BLACK));
                playerWinsTheGame = player_win;
                foreach (GameObject g in ballsToDestroyAtEnd)
                {
                    Destroy(g);
                }
                if (player_win)
                {
                    if (move_service == null)
                    {
                        throw new UnityException(
                            "Отсутствует ссылка на скрипт, отвечающий за выбор и совершение ходов фигурами!");
                    }
                    move_service.enabled = false;
                    if (yesNoWindowPrefab)
                    {
                        yes_no_window.create(yesNoWindowPrefab, OnOKChosen, OnNoChosen, visualManager, false);
                    }
                    else
                    {
                        FinishEpisode();
                    }
                }
                else
                {
                    if (move_service == null)
                    {
                        throw new UnityException(
                            "Отсутствует ссылка на скрипт, отвечающий за выбор и совершение ходов фигурами!");
                    }
                    move_service.enabled = false;
                    if (yesNoWindowPrefab)
                    {
                        yes_no_window.create(yesNoWindowPrefab, OnOKChosen, OnNoChosen, visualManager, false);
                    }
                    else
                    {
                        restart();
                    }
                }
                currentMoveComplete = true;
                return;
            }
            // Outside warmup a mate replaces the score: MATE_TO_BLACK sets player 1 to AI 0, and
            // MATE_TO_WHITE sets player 0 to AI 1. Equal scores count as a loss for the player.
            if (move.gameState == ChessMoveDecision.GameState.MATE_TO_BLACK)
            {
                AIScore = 0;
                playerScore = 1;
            }
            else if (move.gameState == ChessMoveDecision.GameState.MATE_TO_WHITE)
            {
                AIScore = 1;
                playerScore = 0;
            }

            if (AIScore >= playerScore)
            {
                playerWinsTheGame = false;
                foreach (GameObject g in ballsToDestroyAtEnd)
                {
                    Destroy(g);
                }
                if (move_service == null)
                {
                    throw new UnityException(
                        "Отсутствует ссылка на скрипт, отвечающий за выбор и совершение ходов фигурами!");
                }
                move_service.enabled = false;
                if (yesNoWindowPrefab)
                {
                    yes_no_window.create(yesNoWindowPrefab, OnOKChosen, OnNoChosen, visualManager, false);
                }
                else
                {
                    restart();
                }
            }
            else
            {
                playerWinsTheGame = true;
                foreach (GameObject g in ballsToDestroyAtEnd)
                {
                    Destroy(g);
                }
                if (move_service == null)
                {
                    throw new UnityException(
                        "Отсутствует ссылка на скрипт, отвечающий за выбор и совершение ходов фигурами!");
                }
                move_service.enabled = false;
                if (yesNoWindowPrefab)
                {
                    yes_no_window.create(yesNoWindowPrefab, OnOKChosen, OnNoChosen, visualManager, false);
                }
                else
                {
                    FinishEpisode();
                }
            }
            currentMoveComplete = true;
            return;
        }
        // The player moves through move_service only on their own turn. On the computer's turn the
        // decided move is played here.
        move_service.enabled = currentPlayerSideWhite == currentWhite;
        // A pending goal takes up this step: the pawn turns into a ball and rolls off the board,
        // and the toggle of currentWhite below is skipped.
        if (scoredObject != null)
        {
            scoredObject.GetComponent<Animator>().enabled = true;
            scoredObject.GetComponent<Animator>().SetTrigger("transform_to_ball");
            objects_service.MoveObjectOutsideBoard(scoredPos, scoredTargetPos.X, scoredTargetPos.Y);
            goalHandled = false;
        }
        else if (!move_service.enabled)
        {
            // In a soccer promotion the computer's pawn is marked as scoring before it moves. The
            // decision's off-board row picks the goal, with a negative row meaning the top goal.
            // currentWhite is toggled here because the pending goal skips the toggle further down.
            if (move.gameState == ChessMoveDecision.GameState.SOCCER_PROMOTE)
            {
                scoredObject = objects_service.boardService.GetBoardObjectByPositionInChessNotation(move.fromPosition);
                animatePawnToBall(scoredObject);
                scoredPos = new board_2D_position(move.toPosition);
                gateTopGoal = move.soccerPromotedPawnY < 0;
                scoredTargetPos = new int_vector2((int)(scoredPos.X), move.soccerPromotedPawnY);
                soccer_move_search.goals_difference += gateTopGoal ? 1 : -1;
                recalculateGoalPos(gateTopGoal);
                currentWhite = !currentWhite;
            }
            objects_service.MoveObjectFromSquareToSquare(move.fromPosition, move.toPosition);
        }
        if (scoredObject == null)
        {
            currentWhite = !currentWhite;
        }
        // Update waits until the move-completed event sets this flag again.
        currentMoveComplete = false;
    }
}
