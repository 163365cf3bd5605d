/*
 * Drives scene-based xUnit tests for moving pieces. Each test builds a fresh 8x8 board from short
 * piece codes and wires the objects, validator, move, highlight and voice services onto one
 * GameObject. It then plays taps through Click, so a move goes from move_pieces_service through
 * the validator into board_2D_objects_service, which animates it. Refused moves are caught by the
 * MoveRejected subscription in Build and checked against the voice clip that the added handler
 * components start. World positions are compared through Sq, which uses the same square layout as
 * Board, and Host steps frames so that Start, animations and delays can run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Reason = move_pieces_service.MoveEventArgs.RejectReason;

public class MovesTests : SceneTest
{
    /// <summary>
    /// Filled by Build for the current test. A second Build in the same test replaces them, so
    /// later asserts use the newest board and services.
    /// </summary>
    board_2D_service B;
    board_2D_setup_script S;
    board_2D_objects_service O;
    chess_move_validator V;
    move_pieces_service M;
    visual_manager VM;
    board_2D_sprite_highlights_service H;
    GameObject G;
    /// <summary>
    /// Last rejection raised by M. It stays null until a move is refused, and each later refusal
    /// overwrites it.
    /// </summary>
    move_pieces_service.MoveEventArgs Rejected;

    /// <summary>An 8x8 board (squares 1 apart, centred at 0) with pieces given as "wPe2": colour, type
    /// (KQRBNP, T target, F forbidden target), square.</summary>
    internal static board_2D_service Board(out board_2D_setup_script setup, params string[] pieces)
    {
        var b = new GameObject("board");
        for (uint x = 0; x < 8; x++)
            for (uint y = 0; y < 8; y++)
            {
                var s = new GameObject("square", typeof(SpriteRenderer), typeof(highlight_via_blink));
                s.transform.parent = b.transform;
                // Column x goes to world x - 3.5 and row y to 3.5 - y, so row 0 is the top rank.
                // For example, a1 (x 0, y 7) lands at (-3.5, -3.5) and h8 at (3.5, 3.5).
                s.transform.localPosition = new Vector3(x - 3.5f, 3.5f - y);
                // The square's name comes from the same coordinate pair as its position, which
                // keeps notation and world position in step.
                Add<board_2D_square>(s, "position", BoardCoordinatesConverter.ConvertToChessNotation(x, y));
            }
        // The first two characters of a code pick the piece prefab and the rest is its square, so
        // "bNe3" is a black knight on e3. Positions and pieces are parallel arrays matched by
        // index.
        setup = Add<board_2D_setup_script>(new GameObject("setup"), "positions", pieces.Select(p => p.Substring(2)).ToArray(),
            "pieces", pieces.Select(p => Host.Prefab(Piece(p[0], p[1]))).ToArray());
        // The service is added last, once the squares and the setup it receives already exist.
        return Add<board_2D_service>(b, "initialSetup", setup);
    }

    internal static GameObject Piece(char color, char type)
    {
        var go = new GameObject("" + color + type);
        // The type is the letter's index in "KQRBNPTF", so 'N' casts 4 to the enum and 'F' casts
        // 7. Any colour letter other than 'w' gives black.
        Add<chess_piece>(go, "type", (chess_piece.Types)"KQRBNPTF".IndexOf(type), "color", color == 'w' ? chess_piece.Colors.White : chess_piece.Colors.Black);
        return go;
    }

    internal static Vector3 Sq(string p)
    {
        // Uses the same formula as Board. e2 parses to X 4, Y 6 (ranks count down from 8), giving
        // (0.5, -2.5).
        var q = new board_2D_position(p);
        return new Vector3(q.X - 3.5f, 3.5f - q.Y);
    }

    void Build(string pieces)
    {
        // Codes are separated by single spaces, so "wKe1 wPd2" yields two pieces.
        B = Board(out S, pieces.Split(' '));
        G = new GameObject("services");
        O = Add<board_2D_objects_service>(G, "boardService", B);
        V = Add<chess_move_validator>(G, "boardService", B);
        // The move service is given the objects service and the validator, so both are created
        // before it.
        M = Add<move_pieces_service>(G, "objectsService", O, "moveValidator", V);
        H = Add<board_2D_sprite_highlights_service>(G, "boardService", B);
        VM = VoiceManager();
        // Keeps each refusal so a test can read the reason after its taps.
        M.MoveRejected += (s, e) => Rejected = e;
    }

    // Tap on the piece, then tap on the target square.
    void Move(string from, string to)
    {
        Click(Sq(from));
        Click(Sq(to));
    }

    /// <summary>
    /// Returns the piece standing on a square, or null for an empty one; later asserts depend on
    /// that null.
    /// </summary>
    GameObject At(string p) => B.GetBoardObjectByPositionInChessNotation(p);

    [Fact]
    public void LegalMoveIsAnimatedAndReportedIllegalOneExplained()
    {
        Build("wPe2");
        Add<pawn_invalid_move_handler>(G, "moveService", M, "visualManager", VM);
        var pawn = At("e2");
        board_2D_objects_service.MoveEventArgs done = null;
        O.MoveCompleted += (s, e) => done = e;
        // A two-square first move is accepted and starts an animation instead of placing the pawn
        // at once.
        Move("e2", "e4");
        float y = pawn.transform.position.y;
        // Right after the taps the pawn is between e2 (y -2.5) and e4 (y -0.5) and MoveCompleted
        // has not fired yet.
        Assert.True(O.IsChessPieceMoving() && done == null && y > Sq("e2").y && y < Sq("e4").y);
        // Forty frames let the animation finish and raise MoveCompleted with e4 as the target.
        Host.Steps(40);
        Assert.Equal("e4", done.To.PosInChessNotation);
        Assert.Same(pawn, At("e4"));
        Assert.Equal(Sq("e4"), pawn.transform.position);

        // A sideways step is refused with INVALID_MOVE and the first pawn clip. Neither the board
        // entry nor the world position changes.
        Move("e4", "d4");
        Assert.Equal(Reason.INVALID_MOVE, Rejected.ReasonRejected);
        Assert.Equal("incorrect_moving_pawn1", VM.currentPlayingId());
        Assert.Same(pawn, At("e4"));
        Assert.Equal(Sq("e4"), pawn.transform.position);
        AssertNoErrors();
    }

    // handler: 0 pawn_invalid_move_handler, 1 the same with specialForwardMoveCheck, 2 pawn_invalid_move_check_king,
    // 3 pawn_in_activity50_invalid_move_handler;
    // a king_invalid_move_handler is always there too.
    [Theory]
    [InlineData(0, "wPe4", "e4", "e3", "incorrect_moving_pawn2")]
    [InlineData(0, "bPe5", "e5", "e6", "incorrect_moving_pawn2")]
    [InlineData(0, "wPe4", "e4", "f5", "incorrect_moving_pawn3")]
    [InlineData(0, "wPe2", "e2", "e5", "incorrect_moving_pawn4")]
    [InlineData(1, "wPe2", "e2", "e5", "incorrect_moving_pawn6")]
    [InlineData(1, "wPe3", "e3", "e5", "incorrect_moving_pawn7")]
    [InlineData(2, "wKe1 wPd2 bBb4", "d2", "d3", "incorrect_moving_king2")]
    [InlineData(2, "wKe1 wPd2 bBb4", "d2", "c2", "incorrect_moving_pawn1")]
    [InlineData(3, "wPe2 bNe3", "e2", "e3", "incorrect_moving_pawn9")]
    [InlineData(3, "wPe4", "e4", "d5", "incorrect_moving_pawn10")]
    [InlineData(0, "wKe1 bRd8", "e1", "d1", "incorrect_moving_king2")]
    [InlineData(0, "wKe1", "e1", "e3", "incorrect_moving_king1")]
    public void RefusedMoveIsExplainedByFirstMatchingLine(int handler, string pieces, string from, string to, string voice)
    {
        Build(pieces);
        // Both objects are saved before the taps. The target one is null for an empty square, and
        // both must still stand in place afterwards.
        GameObject piece = At(from), there = At(to);
        // Codes 0 and 1 differ only in specialForwardMoveCheck, which changes the answer to e2-e5
        // from the fourth pawn clip to the sixth.
        if (handler < 2)
            Add<pawn_invalid_move_handler>(G, "moveService", M, "visualManager", VM, "specialForwardMoveCheck", handler == 1);
        else if (handler == 3)
            Add<pawn_in_activity50_invalid_move_handler>(G, "moveService", M, "visualManager", VM, "moveValidator", V);
        else
            Add<pawn_invalid_move_check_king>(G, "moveService", M, "visualManager", VM, "boardService", B, "validator", V);
        // The king handler is added after the pawn handler in every case, so rows with code 0
        // still get the king clips.
        Add<king_invalid_move_handler>(G, "moveService", M, "visualManager", VM, "moveValidator", V, "boardService", B,
            "highlightService", H, "highlightPrefab", Host.Prefab(new GameObject("red")));
        Move(from, to);
        Assert.Equal(voice, VM.currentPlayingId());
        // Only the king-into-check clip comes with IN_CHECK; every other refusal reports
        // INVALID_MOVE.
        Assert.Equal(voice == "incorrect_moving_king2" ? Reason.IN_CHECK : Reason.INVALID_MOVE, Rejected.ReasonRejected);
        Assert.Same(piece, At(from));
        Assert.Same(there, At(to));
        var q = new board_2D_position(to);
        // A red highlight appears on the target only when the king itself steps into check, as
        // e1-d1 does under the rook on d8. The pinned-pawn row with the same clip leaves its
        // square plain.
        Assert.Equal(from == "e1" && voice == "incorrect_moving_king2", B.GetSquareHighlightSprite(q.X, q.Y) != null);
        // After 150 frames any such highlight has been removed.
        Host.Steps(150);
        Assert.True(B.GetSquareHighlightSprite(q.X, q.Y) == null);
        AssertNoErrors();
    }

    /// <summary>
    /// Own pieces block and enemy pieces can be taken. So the rook on a1 stops at a2 above its pawn
    /// but takes c1, and the pawn on e4 takes d5 but not its own f5. A T piece diagonal to the pawn
    /// is reachable even when it is white.
    /// </summary>
    [Theory]
    [InlineData("wKe1 wPd2", "e1", "d1 e2 f1 f2")]
    [InlineData("wQh8 wPh7 wRg8 bPf6", "h8", "f6 g7")]
    [InlineData("wRa1 wPa3 bPc1", "a1", "a2 b1 c1")]
    [InlineData("wBc1 bPe3", "c1", "a3 b2 d2 e3")]
    [InlineData("wNb1 wPd2", "b1", "a3 c3")]
    [InlineData("wPe2", "e2", "e3 e4")]
    [InlineData("wPe2 bNe4", "e2", "e3")]
    [InlineData("wPe2 bNe3", "e2", "")]
    [InlineData("wPe4 bPe5 bPd5 wPf5", "e4", "d5")]
    [InlineData("wPe4 wTd5", "e4", "d5 e5")]
    [InlineData("bPd7 wPc6", "d7", "c6 d5 d6")]
    public void EachPieceMovesByItsRules(string pieces, string from, string moves)
    {
        Build(pieces);
        // The validator is queried directly, with no taps. Its squares are sorted to match the
        // written strings, and no moves gives the empty string, as for the pawn blocked on e3.
        var got = V.GetPossibleMoves(new board_2D_position(from));
        Assert.Equal(moves, string.Join(" ", got.OrderBy(m => m)));
    }

    [Fact]
    public void CheckAndActivity50Supplier()
    {
        // The pawn on e2 shields the white king from the rook on e8, while the queen on a1 attacks
        // the black king along the a-file. As the asserts show, true asks about white.
        Build("wKe1 wPe2 bRe8 bKa8 wQa1");
        Assert.False(check_in_check.kingInCheck(B, true, V));
        Assert.True(check_in_check.kingInCheck(B, false, V));
        // MakeMove on the board moves the pawn off the e-file and opens the rook's line. TakeBack
        // puts the shield back.
        B.MakeMove(new board_2D_position("e2"), new board_2D_position("d3"));
        Assert.True(check_in_check.kingInCheck(B, true, V));
        B.TakeBack();
        Assert.False(check_in_check.kingInCheck(B, true, V));

        // In activity 50 the pawn jumps over what stands in its way.
        Build("wPe2 bNe3");
        Add<pawn_in_activity50_invalid_move_handler>(G, "moveService", M, "visualManager", VM, "moveValidator", V);
        var supplier = Add<activity_50_move_supplier>(G, "boardService", B, "moveValidator", V);
        // The supplier reports nothing before the first frame. After one step it reports e4, the
        // square past the knight.
        Assert.Empty(supplier.GetPositions());
        Host.Step();
        Assert.Equal(new[] { "e4" }, supplier.GetPositions());
        // With a black target diagonal to the pawn, the supplier offers only that capture square,
        // d3.
        Build("wPe2 bTd3");
        supplier = Add<activity_50_move_supplier>(G, "boardService", B, "moveValidator", V);
        Assert.Equal(new[] { "d3" }, supplier.GetPositions());
    }

    [Fact]
    public void BombRestartsTargetsGame()
    {
        // The F piece on d3 is the forbidden target and the T piece on f3 is the goal; the pawn
        // can capture either one.
        Build("wPe2 bFd3 bTf3");
        var game = Add<expected_targets_episode>(G, "objectsService", O, "moveService", M, "setupScript", S);
        var bomb = Host.Prefab(new GameObject("bomb"));
        Add<Bomb>(bomb, "explosionPrefab", Host.Prefab(new GameObject("boom")));
        Add<activity_51_bomb_catch_handler>(G, "boardService", B, "boardObjectsService", O, "highlightService", H,
            "activity", game, "bombPrefab", bomb.GetComponent<Bomb>(), "squareHighlightPrefab", Host.Prefab(new GameObject("red")));
        // One frame lets the new components run before the first tap.
        Host.Step();
        Move("e2", "d3");
        // Waits for the capture animation to end, then one more frame for the catch handler to
        // react.
        Host.RunUntil(() => !O.IsChessPieceMoving());
        Host.Step();
        // Landing on the forbidden target disables moves and marks d3 (X 3, Y 5) in red.
        Assert.False(M.enabled);
        Assert.True(B.GetSquareHighlightSprite(3, 5) != null);
        // After 200 frames the board is restored from the setup: moves are enabled again, the
        // highlight is gone, the pawn is back on e2 and the forbidden target on d3, and the
        // episode is still running.
        Host.Steps(200);
        Assert.True(M.enabled);
        Assert.True(B.GetSquareHighlightSprite(3, 5) == null);
        Assert.Equal(chess_piece.Types.Pawn, B.GetChessPieceAt("e2").type);
        Assert.Equal(chess_piece.Types.ForbiddenTarget, B.GetChessPieceAt("d3").type);
        Assert.False(game.IsEpisodeFinished());

        var target = At("f3");
        // Taking the real target destroys it, so Unity's == null becomes true. It also finishes
        // the episode, which disables moves again.
        Move("e2", "f3");
        Host.Steps(40);
        Assert.True(target == null && game.IsEpisodeFinished());
        Assert.False(M.enabled);
        AssertNoErrors();
    }

    [Fact]
    public void PawnHintHighlightsSquaresUntilAMove()
    {
        Build("wPe2");
        GameObject ok = Host.Prefab(new GameObject("ok")), no = Host.Prefab(new GameObject("no"));
        // Local factory so that both hints get the same prefabs, services and delay.
        pawn_move_hint Hint() => Add<pawn_move_hint>(G, "boardService", B, "highlightService", H, "visualManager", VM,
            "validMoveHighlight", ok, "invalidMoveHighlight", no, "boardObjectsService", O, "delayToDisable", 10f);
        var first = Hint();
        var other = Hint();
        var hint = Add<activity_50_hint>(G, "boardService", B, "hints", new AbstractHint[] { first, other });
        // Everything starts disabled so that Enable on the activity hint decides which hint runs.
        // After one frame only the first hint is on.
        first.enabled = other.enabled = hint.enabled = false;
        hint.Enable();
        Host.Step();
        Assert.True(first.enabled && !other.enabled);
        // Name of the highlight clone on a square, or null; Unity's object-to-bool test is false
        // for a missing or destroyed sprite.
        string Sprite(string p) { var q = new board_2D_position(p); var s = B.GetSquareHighlightSprite(q.X, q.Y); return s ? s.name : null; }
        Assert.True(VM.isPlaying("hint_moving_pawn1_1"));
        // While the hint plays, the squares beside the pawn are marked invalid and the square
        // behind it stays plain.
        Assert.Equal(new[] { "no(Clone)", "no(Clone)", null }, new[] { Sprite("d2"), Sprite("f2"), Sprite("e1") });
        Host.RunUntil(() => first.IsFinished);
        // Once the hint is finished, e3 is marked valid and e1, d3 and f1 invalid, while e4 stays
        // unmarked.
        Assert.Equal(new[] { "ok(Clone)", "no(Clone)", "no(Clone)", "no(Clone)", null },
            new[] { Sprite("e3"), Sprite("e1"), Sprite("d3"), Sprite("f1"), Sprite("e4") });

        // Any move ends the hint: it is disabled, and after a frame no square highlight is left.
        Move("e2", "e3");
        Host.Step();
        Assert.False(first.enabled);
        Assert.Empty(B.GetSquareHighlightSpritesAsList());
        AssertNoErrors();
    }

    [Fact]
    public void Activity49AndMoveOutsideBoardEpisodesFinish()
    {
        Build("wPe3 wPd2");
        // Moves start disabled so the assert after one frame shows the episode turning them on.
        M.enabled = false;
        var lesson = Add<activity_49_episode>(G, "alreadyMovedPieces", new[] { "e3" }, "boardService", B,
            "boardObjectsService", O, "movePieceService", M, "moveValidator", V);
        Host.Step();
        Assert.True(M.enabled);
        Move("d2", "d4");
        // The two-square move d2-d4 completes the lesson, which then disables moves.
        Host.Steps(40);
        Assert.True(lesson.IsEpisodeFinished());
        Assert.False(M.enabled);

        var pawn = At("e3");
        // Column 9, row 5 lies off the board. By Board's formula it gives (9 - 3.5, 3.5 - 5) =
        // (5.5, -1.5), and e3 is left empty.
        var off = Add<move_outside_board_episode>(G, "objectsService", O, "from", "e3", "toX", 9, "toY", 5);
        Host.Steps(40);
        Assert.True(off.IsEpisodeFinished());
        Assert.Null(At("e3"));
        Assert.Equal(new Vector3(5.5f, -1.5f), pawn.transform.position);
        AssertNoErrors();
    }

    [Fact]
    public void SymbolsPutRank1OnLastRowAndFileAOnColumn0()
    {
        Build("wPe2");
        // The label prefab carries a TextMesh plus normal and lit children, which the
        // highlight_switcher toggles.
        GameObject label = new GameObject("label", typeof(TextMesh)), normal = new GameObject("normal"), lit = new GameObject("lit");
        normal.transform.parent = label.transform;
        lit.transform.parent = label.transform;
        Add<highlight_switcher>(label, "normal", normal, "highlighted", lit);
        var sym = Add<board_2d_symbols_service>(G, "numberPrefab", Host.Prefab(label),
            "boardService", B, "symbolsParent", new GameObject("labels"));
        sym.Init();
        var one = sym.GetSymbol(board_2d_symbols_service.Location.Left, 0);
        var a = sym.GetSymbol(board_2d_symbols_service.Location.Bottom, 0);
        // Rank labels sit one unit left of the a-file (x -4.5) on their rank's row, so rank 1
        // shares e1's y of -3.5. File labels sit one unit below rank 1, at y -4.5.
        Assert.Equal(("1", new Vector3(-4.5f, Sq("e1").y)), (one.GetComponent<TextMesh>().text, one.transform.position));
        Assert.Equal(("a", new Vector3(Sq("a1").x, -4.5f)), (a.GetComponent<TextMesh>().text, a.transform.position));

        // the removed side's labels are no longer reached by the highlight loops
        sym.RemoveSymbols(board_2d_symbols_service.Location.Left);
        // The removed label only reads as null once a frame has passed.
        Host.Step();
        sym.HighlightSymbols(board_2d_symbols_service.Location.Bottom);
        sym.RemoveHighlights();
        // After the bottom labels are highlighted and then un-highlighted, their first (normal)
        // child is active again.
        Assert.True(one == null && a.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void HighlightsSkipAPositionWithNoSquare()
    {
        Build("wPe2");
        // Destroying the e4 square leaves a position with no square. Highlighting then skips it
        // and still marks d4 (X 3, Y 4).
        Object.DestroyImmediate(B.GetSquareByPositionInChessNotation("e4"));
        H.HighlightSquaresWithSpritesByPositionsInChessNotation(new List<string> { "e4", "d4" }, Host.Prefab(new GameObject("lit")));
        Assert.True(B.GetSquareHighlightSprite(4, 4) == null && B.GetSquareHighlightSprite(3, 4) != null);
    }

    [Fact]
    public void SelectorReportsPieceUnderMouse()
    {
        // No board is built; a lone king with a collider sits at the origin.
        var piece = Piece('w', 'K');
        Add<BoxCollider2D>(piece);
        var selector = Add<chess_piece_selector>(new GameObject("selector"));
        GameObject picked = null, left = null;
        selector.PieceSelected += go => picked = go;
        selector.PieceUnselected += go => left = go;
        Click(Vector3.zero);
        // A click on empty space three units to the right reports the previously selected piece as
        // unselected.
        Click(new Vector3(3, 0));
        Assert.Same(piece, picked);
        Assert.Same(piece, left);
    }
}
