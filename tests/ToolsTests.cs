/*
 * Exercises tool components and static helpers in a stepped scene, one test per area. The areas
 * are text entry through a tapped textbox, tweened appearance and disappearance, screen-pixel
 * checks and sprite tinting, log files and click-detection scripts. The last test calls library
 * helpers for collections, a state processor, YAML lines, JSON, castle parts, camera maths and
 * tutorial flags. Each test builds its own objects, advances Host by steps and checks the results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolsTests : SceneTest
{
    /// <summary>
    /// Makes a named object whose SpriteRenderer shows the whole texture; the pivot is normalized,
    /// as Sprite.Create takes it, so (0.5, 0.5) is the centre.
    /// </summary>
    static GameObject Spr(string name, Texture2D tex, Vector2 pivot)
    {
        var go = new GameObject(name);
        go.AddComponent<SpriteRenderer>().sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), pivot);
        return go;
    }

    [Fact]
    public void TextboxTapTypeEnterRaisesInputDone()
    {
        var kb = Add<native_keyboard>(new GameObject("kb"));
        var text = new GameObject("text", typeof(TextMesh), typeof(MeshRenderer));
        var tm = text.GetComponent<TextMesh>();
        var field = Spr("field", new Texture2D(400, 100), new Vector2(0.5f, 0.5f));
        // The collider gives clicks on the field something to hit.
        field.AddComponent<BoxCollider2D>();
        var tb = Add<textbox>(field, "nativeKeyboard", kb, "textField", text, "maxLength", 5, "focusedColor", Color.yellow);
        var done = new List<string>();
        // The sender carries the finished text.
        tb.InputDone += (s, e) => done.Add((string)s);
        Host.Type("no"); Host.Step();
        Assert.Equal("", tm.text); // no typing before a tap
        Click(field);
        Assert.True(tb.IsEditing() && field.GetComponent<SpriteRenderer>().color == Color.yellow);
        Host.Type("Annabel"); Host.Step();
        // The seven letters of "Annabel" are cut to the five allowed by maxLength, leaving
        // "Annab".
        Assert.Equal("Annab", tm.text); // cut at maxLength
        // The backspace turns "Annab" into "Anna", x gives "Annax", and the newline ends the
        // input.
        Host.Type("\bx\n"); Host.Steps(2);
        Assert.Equal(new[] { "Annax" }, done);
        Assert.True(!tb.IsEditing() && tm.text == "Annax" && field.GetComponent<SpriteRenderer>().color == Color.white);
        Click(field); Host.Type("Z"); Host.Step();
        // At the default 100 pixels per unit the 400x100 field spans x -2..2 and y -0.5..0.5, so
        // (4, 4) is outside it.
        Click(new Vector3(4, 4)); // a tap elsewhere ends the input too
        Assert.Equal(new[] { "Annax", "Z" }, done);
        AssertNoErrors();
    }

    [Fact]
    public void ShotTestsMoveObjectsToTheirTargets()
    {
        var prefab = Host.Prefab(new GameObject("ball"));
        Add<TestForAppearanceOfGameObjectOnSceneByShot>(new GameObject("appear"), "gameObjectPrefab", prefab,
            "targetPosition", new Vector2(3, -1), "targetScale", new Vector2(2, 2), "moveDuration", 0.5f);
        var leaving = new GameObject("leaving");
        leaving.transform.position = new Vector3(1, 1); leaving.SetActive(false);
        Add<TestForDisappearanceOfGameObjectFromSceneByShot>(new GameObject("disappear"), "testGameObject", leaving, "targetPosition", new Vector2(4, 0));
        Host.Step();
        var ball = GameObject.Find("ball(Clone)");
        // After one step the clone starts at (-2, 2) with zero scale, and the leaving object has
        // been activated.
        Assert.True(ball.transform.position == new Vector3(-2, 2) && ball.transform.localScale.x == 0 && leaving.activeSelf);
        Host.Steps(15);
        // Halfway from x -2 to 3 is 0.5, and halfway from scale 0 to 2 is 1.
        Assert.Equal(0.5f, ball.transform.position.x, 1); Assert.Equal(1f, ball.transform.localScale.x, 1); // halfway
        Host.Steps(50);
        Assert.True(ball.transform.position == new Vector3(3, -1) && ball.transform.localScale == new Vector3(2, 2, 1));
        // The leaving object ends at its target with zero scale on x and y.
        Assert.True(leaving.transform.position == new Vector3(4, 0) && leaving.transform.localScale == new Vector3(0, 0, 1));
        Assert.False(ball.GetComponent<appearance_of_game_object_on_scene_by_shot>().IsAppearing);
        AssertNoErrors();
    }

    [Fact]
    public void ScreenPixelsCheckedAndSpriteTinted()
    {
        Screen.SetResolution(8, 6, false);
        // The check compares against an opaque colour.
        var bg = MainCamera.backgroundColor; bg.a = 1; // the capture has no alpha
        Add<ParallaxerTest>(new GameObject("check"), "expectedColors", new[] { bg });
        Host.Steps(3);
        AssertNoErrors();
        // A red background no longer matches the expected colour, so exactly one exception is
        // expected, and its message must mention an artifact.
        MainCamera.backgroundColor = Color.red;
        Host.Steps(2);
        Assert.Contains("artifact", Assert.Single(Host.Exceptions).Message);

        var tex = new Texture2D(2, 1);
        // One opaque grey pixel and one fully transparent pixel.
        tex.SetPixels(new[] { new Color(0.5f, 0.5f, 0.5f, 1), new Color(0.9f, 0.9f, 0.2f, 0) });
        var go = Spr("piece", tex, new Vector2(0.5f, 0.5f));
        go.AddComponent<HighlightingOfSprite>();
        Host.Step();
        var sprite = go.GetComponent<SpriteRenderer>().sprite;
        Color[] px = sprite.texture.GetPixels();
        // The tinted sprite uses a new texture but keeps the rect; Sprite.pivot is in pixels, so
        // (1, 0.5) is the centre of the 2x1 sprite.
        Assert.True(sprite.texture != tex && sprite.rect == new Rect(0, 0, 2, 1) && sprite.pivot == new Vector2(1, 0.5f));
        // The opaque grey gains 0.2 on red and green while blue stays at 0.5.
        Assert.True(px[0] == new Color(0.7f, 0.7f, 0.5f, 1) && px[1] == new Color(0.9f, 0.9f, 0.2f, 0)); // transparent stays
    }

    [Fact]
    public void LogsAreWrittenToFiles()
    {
        string logs = Persistent;
        string mark = Guid.NewGuid().ToString("N");
        var handler = Add<LogHandler>(new GameObject("log"));
        var second = new GameObject("log2");
        Add<LogHandler>(second);
        Debug.Log(mark);
        new Benchmark().StopAndLogProfilerInfo("bench" + mark);
        Host.Step();
        // The second handler is destroyed and the first survives; a destroyed Unity object
        // compares equal to null.
        Assert.True(handler != null && second == null);
        // Joins every log-*.txt file in the persistent folder, so the marks may be in any of them.
        string all = string.Concat(Directory.GetFiles(logs, "log-*.txt").Select(File.ReadAllText));
        Assert.Contains(mark + "\n", all);
        Assert.Contains("bench" + mark + "\n", all); // via the handler, also in Logger's own file
        Assert.Contains("time: ", all);
    }

    [Fact]
    public void ClickScriptsLogWhatTheyCatch()
    {
        var logs = new List<string>();
        Application.RegisterLogCallback((s, t, type) => logs.Add(s));
        var target = Spr("target", new Texture2D(100, 200), new Vector2(0.3f, 0.6f));
        target.AddComponent<BoxCollider2D>();
        Add<double_click_single_click_and_hold_click_by_cyvotia_hg>(target);
        Add<double_click_via_time_and_onMouseUp_by_duck>(target);
        Add<catcher_of_mouse_clicks>(target);
        Add<indicator_of_bounds>(new GameObject("indicator", typeof(GUIText)), "obj", target);
        Host.Steps(30);
        // Two quick clicks give one double click from each script and no single click.
        Click(target); Click(target);
        Host.Steps(30);
        Assert.True(logs.Count(l => l == "Double Clicked!") == 1 && logs.Count(l => l == "double click") == 1);
        Assert.DoesNotContain(logs, l => l.StartsWith("Single click"));
        // A lone click followed by 15 steps is reported as a single click.
        Click(target); Host.Steps(15);
        Assert.Contains(logs, l => l.StartsWith("Single click"));
        // The world origin is the target's pivot, so holding the button there for 70 steps presses
        // on the target.
        Host.Mouse(MainCamera.WorldToScreenPoint(Vector3.zero), true); Host.Steps(70);
        Host.Mouse(MainCamera.WorldToScreenPoint(Vector3.zero), false); Host.Step();
        Assert.Equal("long click", logs.Last(l => l.EndsWith("click")));
        Assert.Contains("Mouse button has been pressed and then released while over collider!", logs);
        Assert.Contains("pv: (0.3, 0.6)", GameObject.Find("indicator").GetComponent<GUIText>().text);
    }

    [Fact]
    public void LibraryCallsKeepTheirRules()
    {
        int[] six = { 1, 2, 3, 4, 5, 6 };
        // Chunks of two, [1,2][3,4][5,6], come back in reverse chunk order as [5,6][3,4][1,2].
        Assert.Equal(new[] { 5, 6, 3, 4, 1, 2 }, AdditionalMethodsForCollections.ReverseCollectionByFixedRangesOfElements(six, 2));
        var grid = AdditionalMethodsForCollections.CreateTwoDimensionalArrayFromOneDimensionalArray(six, 3);
        // With width 3, grid[x, y] holds six[y * 3 + x], so row 1 holds 4, 5 and 6; a width of 0
        // throws below.
        Assert.True(grid[0, 1] == 4 && grid[2, 1] == 6);
        Assert.Equal(six, AdditionalMethodsForCollections.CreateOneDimensionalArrayFromTwoDimensionalArray(grid));
        Assert.Throws<Exception>(() => AdditionalMethodsForCollections.CreateTwoDimensionalArrayFromOneDimensionalArray(six, 0));

        var p = new StateProcessor<string>();
        p.addStates("a", "b");
        // firstPass is true only once per state.
        Assert.True(p.firstPass() && !p.firstPass());
        p.updateTime(2); p.checkStateTime(2);
        Assert.Equal("a", p.stateName()); // only past the limit
        // The total time is now 2.1, past the limit of 2, so the processor moves to b and resets
        // its first pass and its time.
        p.updateTime(0.1f); p.checkStateTime(2);
        Assert.True(p.stateName() == "b" && p.firstPass() && p.stateTime() == 0);
        p.insertState("c"); p.nextState();
        Assert.Equal("c", p.stateName()); // inserted right after the current one
        // The states are now a, b and c; three steps from a run past c, leaving none.
        p.moveTo("a"); p.nextState(); p.nextState(); p.nextState();
        Assert.True(p.noStates());

        string[] yaml = { "GameObject:", "  m_Name: Main  Camera", "Transform:", "  m_LocalRotation: {x: 0}", "  m_LocalPosition: {x: 1}" };
        // The double space in the name is kept.
        Assert.Equal("Main  Camera", YamlSimpleParsingUtility.parseNameOfGameObjectFromRemainderOfFile(yaml, 0));
        Assert.Equal(3, YamlSimpleParsingUtility.findIndexOfLineWith_rotation_of_gameObjectFound(yaml, 1));
        Assert.Equal(-1, YamlSimpleParsingUtility.findIndexOfLineWith_position_of_gameObjectFound(yaml, 4));

        var json = Path.Combine(Home, "parts.json");
        File.WriteAllText(json, "[{\"name\":\"v_01\",\"price\":3}]");
        var part = Assert.Single(JsonUtil.readDataOfCastleParts(new FileInfo(json)));
        Assert.True(part.name == "v_01" && part.price == 3);

        Assert.True(CastlePartService.IsDetailOfCastle(new GameObject("t_27")));
        // Only "t_27" is accepted; "t_28", a different prefix and a non-numeric suffix are all
        // rejected.
        Assert.DoesNotContain(new[] { "t_28", "x_1", "t_a" }, n => CastlePartService.IsDetailOfCastle(new GameObject(n)));
        Assert.Equal(3u, CastlePartService.GetPriceOfCastlePart("01", "m")); // as the price list says
        Assert.Throws<Exception>(() => CastlePartService.GetPriceOfCastlePart("01", "t"));

        Screen.SetResolution(1920, 1080, false);
        MainCamera.orthographicSize = camera_utils.calculateCameraOrthographicSizeByWidthForFullHD();
        Assert.Equal(19.2f, camera_utils.getCameraWidth(), 3);
        // At 1920x1080 the camera is 19.2 units wide, and this call gives -19.2.
        Assert.Equal(-19.2f, camera_utils.calculateXCoordinateOutsideMainCamera(true, 0.5f), 3);
        Assert.Throws<Exception>(() => camera_utils.calculateRandomYCoordinateInsideMainCamera(0));

        // Completion is kept per scene, and ResetTutorial clears it.
        TutorialService.SetCompletedIn(scenes_enum.Castle);
        Assert.True(TutorialService.IsCompletedIn(scenes_enum.Castle) && !TutorialService.IsCompletedIn(scenes_enum.MainMenu));
        TutorialService.ResetTutorial();
        Assert.False(TutorialService.IsCompletedIn(scenes_enum.Castle));
    }
}
