/*
 * Tests activity 32, where spare pieces are dragged from beside the board onto highlighted
 * squares: both white knights first, then both black ones. Pieces come from MovesTests.Piece and
 * the empty board from MovesTests.Board. Drags are real mouse press and release events sent
 * through the main camera. The test follows the stages by waiting on voice clips and on the
 * expected-piece lists, checks highlights, arrows and blinking at each stage, and at the end
 * checks that all of them are cleared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlacingTests : SceneTest
{
    // Drags an off-board piece and drops it on a square.
    void Drag(GameObject piece, string square)
    {
        // Pressing at the piece's screen position and stepping a frame lets the drag pick the
        // piece up before the release is sent over the target square.
        Host.Mouse(MainCamera.WorldToScreenPoint(piece.transform.position), true);
        Host.Step();
        Host.Mouse(MainCamera.WorldToScreenPoint(MovesTests.Sq(square)), false);
        Host.Step();
    }

    static bool Blinks(GameObject go) => go.GetComponent<highlight_via_blink>().IsGameObjectHighlighted();

    [Fact]
    public void Activity32PlacesKnightsForWhiteThenBlack()
    {
        var B = MovesTests.Board(out _);
        var g = new GameObject("lesson");
        var vm = VoiceManager(g);
        var white = Add<expected_chess_pieces_script>(g, "boardService", B);
        var black = Add<expected_chess_pieces_script>(g, "boardService", B);
        // Arrow prefabs are paired with these directions by index in prefab_by_direction_map.
        var dirs = new[] { Directions.NE, Directions.NW, Directions.SE, Directions.SW };
        var parent = new GameObject("pieces");
        // White knight, white knight, black knight, black knight, white rook beside the board.
        var p = new[] { "wN", "wN", "bN", "bN", "wR" }.Select((s, i) =>
        {
            var go = MovesTests.Piece(s[0], s[1]);
            go.transform.parent = parent.transform;
            // Spare pieces stand in a column at x 5.5, outside the board's -4 to 4 span, at y 3,
            // 1.5, 0, -1.5 and -3.
            go.transform.position = new Vector3(5.5f, 3 - 1.5f * i);
            Add<BoxCollider2D>(go);
            Add<highlight_via_blink>(go);
            return go;
        }).ToArray();
        var ep = Add<activity_32_episode>(new GameObject("episode"), "visualManager", vm, "boardService", B,
            "highlightService", Add<board_2D_sprite_highlights_service>(g, "boardService", B),
            "arrowService", Add<board_2D_arrows_service>(g, "boardService", B),
            "expectedScriptForWhite", white, "expectedScriptForBlack", black, "pieceType", chess_piece.Types.Knight,
            "expectedPositionsForWhite", new List<string> { "b1", "g1" }, "soundForWhite", "fantastic",
            "soundForBlack", "perfect", "completeSound", "wonderful", "highlightPrefab", Host.Prefab(new GameObject("hl")),
            "draggablePiecesParent", parent, "arrowMap", Add<prefab_by_direction_map>(g, "directions", dirs,
                "objects", dirs.Select(d => Host.Prefab(new GameObject("arrow" + d))).ToArray()));
        GameObject Arrow(Directions d) => GameObject.Find("arrow" + d + "(Clone)");
        bool Lit(string s) { var q = new board_2D_position(s); return B.GetSquareHighlightSprite(q.X, q.Y) != null; }

        // The white stage opens with its sound, lights only b1 and g1, and puts the NE arrow on
        // g1.
        Assert.True(Host.RunUntil(() => vm.isPlaying("fantastic"), 100));
        Assert.True(Lit("b1") && Lit("g1") && !Lit("c1"));
        Assert.Equal(MovesTests.Sq("g1"), Arrow(Directions.NE).transform.position);
        // Blinking starts once the white expected list is filled. Both white knights, the white
        // rook and square g1 blink; the black knights do not.
        Host.RunUntil(() => white.expectedChessPieces.Count > 0, 200);
        Assert.True(Blinks(p[0]) && Blinks(p[1]) && Blinks(p[4]) && !Blinks(p[2]));
        Assert.True(Blinks(B.GetSquareByPositionInChessNotation("g1")));

        // Wrong colour, wrong type, wrong square: each goes back with "try_again".
        foreach (var (piece, square) in new[] { (p[2], "g1"), (p[4], "g1"), (p[0], "c1") })
        {
            // Stopping the voice first makes sure the clip read after the drag comes from this
            // attempt.
            vm.stop();
            var start = piece.transform.position;
            Drag(piece, square);
            Assert.Equal("try_again", vm.currentPlayingId());
            Assert.Equal(start, piece.transform.position);
            Assert.Null(B.GetBoardObjectByPositionInChessNotation(square));
        }
        // A correct drop keeps the knight on g1, removes the NE arrow and moves the prompt to the
        // NW arrow on b1.
        Drag(p[0], "g1");
        Host.Step();
        Assert.Same(p[0], B.GetBoardObjectByPositionInChessNotation("g1"));
        Assert.Equal(MovesTests.Sq("g1"), p[0].transform.position);
        Assert.Null(Arrow(Directions.NE));
        Assert.Equal(MovesTests.Sq("b1"), Arrow(Directions.NW).transform.position);
        Drag(p[1], "b1");

        // Filling both white squares starts the black stage on b8 and g8, with the SE arrow on g8.
        Assert.True(Host.RunUntil(() => vm.isPlaying("perfect"), 100));
        Assert.True(Lit("b8") && Lit("g8") && !Lit("b1"));
        Assert.Equal(MovesTests.Sq("g8"), Arrow(Directions.SE).transform.position);
        Host.RunUntil(() => black.expectedChessPieces.Count > 0, 200);
        // The white knight already placed no longer blinks.
        Assert.True(Blinks(p[2]) && !Blinks(p[0]));
        Drag(p[3], "g8");
        // Either black knight is accepted on either square; p[3] goes to g8 and p[2] to b8.
        Drag(p[2], "b8");
        Assert.Same(p[2], B.GetBoardObjectByPositionInChessNotation("b8"));

        Assert.True(Host.RunUntil(() => vm.isPlaying("wonderful"), 100));
        Assert.True(Host.RunUntil(ep.IsEpisodeFinished, 200));
        // One more frame lets the episode's cleanup remove highlights, arrows and blinking.
        Host.Step();
        Assert.Empty(B.GetSquareHighlightSpritesAsList());
        Assert.True(dirs.All(d => Arrow(d) == null));
        Assert.False(p.Any(Blinks));
        AssertNoErrors();
    }
}
