using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using State = ChessMoveDecision.GameState;
using Rules = ChessMoveDecisionMaker.Rules;

public class ChessGameTests : SceneTest
{
    board_2D_service B;
    board_2D_setup_script S;
    board_2D_objects_service O;
    chess_move_validator V;
    move_pieces_service M;
    visual_manager VM;
    GameObject Keep;
    static readonly Vector3 Yes = new Vector3(5.5f, 2), No = new Vector3(5.5f, -2);

    public ChessGameTests()
    {
        pawn_group_move.firstMove = soccer_move_search.firstMove = false;
        soccer_move_search.goals_difference = 0;
        Keep = new GameObject("kept unless lost");
    }

    // Pieces as "wPe2" on MovesTests' board.
    void Build(string pieces)
    {
        B = MovesTests.Board(out S, pieces.Split(' '));
        var g = new GameObject("services");
        O = Add<board_2D_objects_service>(g, "boardService", B);
        V = Add<chess_move_validator>(g, "boardService", B);
        M = Add<move_pieces_service>(g, "objectsService", O, "moveValidator", V, "onlyWhitePieces", true);
        VM = VoiceManager();
    }

    ChessMoveDecisionMaker Maker(Rules rules, int depth)
    {
        return Add<ChessMoveDecisionMaker>(new GameObject("ai"), "boardService", B, "moveValidator", V, "rules", rules, "depth", depth);
    }

    // The replay prompt: a window with a yes and a no button.
    static GameObject Window()
    {
        var w = new GameObject("window");
        var buttons = new[] { Yes, No }.Select(at =>
        {
            var go = new GameObject("button", typeof(BoxCollider2D));
            go.transform.parent = w.transform;
            go.transform.position = at;
            return Add<button>(go);
        }).ToArray();
        Add<yes_no_window>(w, "yesButton", buttons[0], "noButton", buttons[1]);
        return Host.Prefab(w);
    }

    // Fields the queen and pawns games share, as their scenes set them.
    object[] GameFields(ChessMoveDecisionMaker ai)
    {
        return new object[] { "yesNoWindowPrefab", Window(), "whatToDisableIfSkipAndLost", new List<GameObject> { Keep },
            "objects_service", O, "move_service", M, "initialSetup", S, "decisionMakerScript", ai, "visualManager", VM };
    }

    void WaitForPlayer()
    {
        Host.Step();
        Assert.True(Host.RunUntil(() => M.enabled && !O.IsChessPieceMoving(), 600));
    }

    // The player taps the piece, then the square.
    void PlayerMove(string from, string to)
    {
        WaitForPlayer();
        Click(MovesTests.Sq(from));
        Click(MovesTests.Sq(to));
        Assert.True(O.IsChessPieceMoving());
    }

    // A tap on the computer's piece, then on a square it could reach, moves nothing.
    void TapComputersPiece(ExpectedChessPiece piece)
    {
        var at = piece.position;
        var moved = At(at);
        Click(MovesTests.Sq(at));
        Click(MovesTests.Sq(V.GetPossibleMoves(new board_2D_position(at)).First()));
        Assert.False(O.IsChessPieceMoving());
        Assert.Same(moved, At(at));
        Assert.True(M.enabled);
    }

    void WaitForPrompt()
    {
        Assert.True(Host.RunUntil(yes_no_window.instantiated, 600));
        Assert.False(M.enabled);
    }

    // Answers No: the episode ends, and what a lost game hides is hidden only after a loss.
    void DeclineReplay(AbstractEpisode game, bool won)
    {
        WaitForPrompt();
        Click(No);
        Assert.False(yes_no_window.instantiated());
        Assert.True(game.IsEpisodeFinished());
        Assert.Equal(won, Keep.activeSelf);
        AssertNoErrors();
    }

    chess_piece At(string p) => B.GetChessPieceAt(p);

    [Theory]
    [InlineData("wPa7 wPb6 wPh2 bQa8", true)] // a7 is stuck under the queen, b6 guards it: any queen move lets a pawn promote or take her
    [InlineData("wPh2 bQh5", false)]          // the queen takes the last pawn
    [InlineData("wPh2 wPh4 bQa5", false)]     // the queen blocks the pawns: none can move
    public void PawnsGameIsWonOrLostByThePlayersPawns(string pieces, bool win)
    {
        Build(pieces);
        var game = Add<pawns_chessgame>(new GameObject("game"), GameFields(Maker(Rules.PawnGroup, 2)));
        WaitForPlayer();
        TapComputersPiece(B.FindPiece(chess_piece.Types.Queen));
        PlayerMove("h2", "h3");
        Assert.True(Host.RunUntil(() => !M.enabled && !O.IsChessPieceMoving()));
        if (!win) Assert.All(B.FindAllPieces(chess_piece.Types.Pawn), p => Assert.Empty(V.GetPossibleMoves(new board_2D_position(p.position))));
        DeclineReplay(game, win);
    }

    [Theory]
    [InlineData("wPa7 bQa1", null, true)]  // the player's queen takes the only pawn
    [InlineData("wPc5 bQh3", "d3", false)] // the queen steps where the pawn takes her
    [InlineData("wPc3 bQh8", "h7", false)] // the pawn reaches the last row; Yes replays the round
    public void QueenGameIsWonByTakingThePawnsAndLostToThem(string pieces, string queenTo, bool win)
    {
        // Colours as the scene sets them; the game swaps them: black pawn, white queen.
        Build(pieces);
        var game = Add<queen_chessgame>(new GameObject("game"), GameFields(Maker(Rules.PawnGroup, 2)));
        WaitForPlayer(); // the computer's pawn has moved first
        var pawn = B.FindPiece(chess_piece.Types.Pawn);
        var queen = B.FindPiece(chess_piece.Types.Queen);
        Assert.Equal(chess_piece.Colors.Black, pawn.color);
        Assert.Equal(chess_piece.Colors.White, queen.color);
        Assert.NotEqual(pieces.Substring(2, 2), pawn.position);
        TapComputersPiece(pawn);
        PlayerMove(queen.position, queenTo ?? pawn.position);
        if (queenTo != "h7")
        {
            WaitForPrompt();
            Assert.Equal(win, B.FindPiece(chess_piece.Types.Queen) != null);
            DeclineReplay(game, win);
            return;
        }
        WaitForPrompt();
        Assert.Equal(chess_piece.Colors.Black, At("c1").color);
        Click(Yes);
        WaitForPlayer(); // a new board, colours swapped again, and the pawn opened again
        Assert.Equal(chess_piece.Colors.Black, At("c2").color);
        Assert.Equal(chess_piece.Colors.White, At("h8").color);
        Assert.Null(At("c1"));
        Assert.False(game.IsEpisodeFinished());
        AssertNoErrors();
    }

    [Theory]
    [InlineData(true)]  // the player scores, then black's only pawn is blocked: 1:0
    [InlineData(false)] // the computer scores, then the player's only pawn is blocked: 0:1
    [InlineData(false, true)] // mirrored: colours swap, the computer (black) moves first and scores at the bottom: -1
    public void SoccerGameAfterLevelChoiceScoresGoalsAndEndsByScore(bool win, bool mirrored = false)
    {
        Build(win ? "wPa7 wPd3 bPd4" : mirrored ? "bPa4 wPa5 wPg2" : "wPa2 bPa4 bPg2");
        var engines = new[] { 1, 2, 3 }.Select(d => Maker(Rules.Soccer, d)).ToArray();
        var levels = new[] { 2f, 0f, -2f }.Select(y =>
        {
            var go = new GameObject("level", typeof(BoxCollider2D));
            go.transform.position = new Vector3(-5.5f, y);
            return go;
        }).ToArray();
        var chosen = levels.Select(l => { var c = new GameObject("chosen"); c.SetActive(false); return c; }).ToArray();
        var reward = Add<reward_episode>(Keep);
        reward.enabled = false;
        var ball = Host.Prefab(new GameObject("ball"));
        var game = Add<pawn_soccer_chessgame>(new GameObject("game"), "yesNoWindowPrefab", Window(), "episodesToDisableWhenSkip",
            new List<AbstractEpisode> { reward }, "ballPrefab", ball, "objects_service", O, "move_service", M,
            "initialSetupScript", S, "mirroredSetupScript", S, "decisionMakerScript", engines[0], "visualManager", VM,
            "playerStartsWithWhite", !mirrored);
        var choice = Add<wait_level_choice>(new GameObject("levels"), "level1Object", levels[0], "level2Object", levels[1],
            "level3Object", levels[2], "chosen1Level", chosen[0], "chosen2Level", chosen[1], "chosen3Level", chosen[2],
            "targetComponentToSetEngine", game, "level1Engine", engines[0], "level2Engine", engines[1], "level3Engine", engines[2],
            "rewardEpisode", reward);
        game.enabled = choice.enabled = M.enabled = false;
        Add<episodes_manager>(new GameObject("episodes"), "episodes", new List<AbstractEpisode> { choice, game });

        Host.Step();
        Click(levels[2]);
        Assert.True(chosen[2].activeSelf && !chosen[0].activeSelf);
        Assert.Same(engines[2], game.decisionMakerScript);
        Assert.Equal(reward_enum.Game_52_5_HARD, reward.nameOfGameThatWasWon);

        for (int round = win || mirrored ? 1 : 0; ; round++)
        {
            if (!mirrored) PlayerMove(win ? "a7" : "a2", win ? "a8" : "a3");
            // The scorer leaves the board and a ball lies in the goal cell beyond its last row.
            GameObject goal = null;
            Assert.True(Host.RunUntil(() => (goal = GameObject.Find("ball(Clone)")) != null, 600));
            Assert.Equal(win ? new Vector3(-3.5f, 4.5f) : new Vector3(2.5f, -4.5f), goal.transform.position);
            Assert.Null(At(win ? "a8" : "g1"));
            Assert.Equal(win ? 1 : -1, soccer_move_search.goals_difference);
            if (round == 1) break;
            // After a loss, Yes replays from the starting board with the score cleared.
            WaitForPrompt();
            Click(Yes);
            WaitForPlayer();
            Assert.Null(GameObject.Find("ball(Clone)"));
            Assert.Equal(0, soccer_move_search.goals_difference);
            Assert.Equal(chess_piece.Colors.Black, At("g2").color);
        }
        DeclineReplay(game, win);
    }

    [Theory]
    [InlineData("wPa2 bQa3", true, false, null, true, State.NONE, 0)]            // no pawn can move
    [InlineData("bQh8", true, false, null, true, State.MATE_TO_WHITE, 0)]        // every pawn taken
    [InlineData("wPa7 wPh2 bQe4", true, false, "a7a8", false, State.MATE_TO_BLACK, 0)]
    [InlineData("wPd5 wPh2 bQe6", true, false, "d5e6", false, State.CHECK_TO_BLACK, 0)]
    [InlineData("wPa7 bPh6", true, true, "a7a8", false, State.SOCCER_PROMOTE, -1)]
    [InlineData("bPh4", true, true, null, true, State.NONE, 0)]                  // soccer ends by score, not mate
    public void DecisionStatesFollowTheGameRules(string pieces, bool white, bool soccer, string move, bool noMoves, State state, int promotedY)
    {
        Build(pieces);
        var d = Maker(soccer ? Rules.Soccer : Rules.PawnGroup, 2).getNextMove(white);
        Assert.Equal(noMoves, d.noMoves);
        Assert.Equal(state, d.gameState);
        if (move != null) Assert.Equal(move, d.fromPosition + d.toPosition);
        if (state == State.SOCCER_PROMOTE) Assert.Equal(promotedY, d.soccerPromotedPawnY);
    }

    [Fact]
    public void DeeperLevelSeesThatTakingAGuardedPawnLosesTheQueen()
    {
        Build("wPc4 wPd3 bQc8"); // d3 guards c4
        Assert.Equal("c4", Maker(Rules.PawnGroup, 1).getNextMove(false).toPosition);
        for (int i = 0; i < 5; i++)
        {
            var d = Maker(Rules.PawnGroup, 2).getNextMove(false);
            Assert.DoesNotContain(d.toPosition, new[] { "c4", "b5", "d5", "e4" });
        }
    }

    [Fact]
    public void ComputerAgainstComputerPlaysGamesToTheEndAndScoresThem()
    {
        // White needs four moves to score twice, black three to score once.
        Build("wPa6 wPb6 bPh4");
        var good = Add<good_move_position_supplier>(new GameObject("hint"), "decisionMaker", Maker(Rules.Soccer, 2));
        var hint = good.GetPositions();
        Assert.Equal(2, hint.Count);
        Assert.Contains(hint[1], V.GetPossibleMoves(new board_2D_position(hint[0])));

        var log = new List<string>();
        Application.RegisterLogCallback((text, stack, type) => log.Add(text));
        Add<Activity52Test>(new GameObject("ai test"), "whiteAI", Maker(Rules.Soccer, 2), "blackAI", Maker(Rules.Soccer, 1),
            "setupScript", S, "boardObjectService", O);
        Assert.True(Host.RunUntil(() => log.Any(l => l.StartsWith("score")), 1000));
        Assert.Equal("score 2:1 | wins 1:0", log.Last());
        Assert.Empty(B.GetBoardObjectsAsList());
        Assert.Empty(good.GetPositions()); // no move left: no hint
        Assert.True(Host.RunUntil(() => log.Count(l => l.StartsWith("score")) == 2, 1000));
        Assert.Equal("score 2:1 | wins 2:0", log.Last());
        Application.RegisterLogCallback(null);
        AssertNoErrors();
    }
}
