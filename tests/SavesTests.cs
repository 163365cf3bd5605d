/*
 * Checks what GamePreferences and the static services keep across restarts: saved settings, the
 * reset button, the profile menu and the theme map. Values are written, ResetStatics is called,
 * and they are read back. Profiles are written straight into PcWinGamePreferences by the User
 * helper before the menu and bar are built. The map tests build a fifteen-point map whose state
 * depends on the saved part, theme, last-played theme and animation flag.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts_shared;
using UnityEngine;
using Xunit;
using M = map_episode;
using P = GamePreferences;

public class SavesTests : SceneTest
{
    /// <summary>
    /// Thin wrappers over the CastleTests helpers, so objects here are built the same way.
    /// </summary>
    static GameObject Box(string name, float x, float y, GameObject parent = null) { return CastleTests.Box(name, parent, x, y); }
    static GameObject Go(string name, GameObject parent = null, bool active = true) { return CastleTests.Go(name, parent, active); }
    static Collider2D C(GameObject go) { return go.GetComponent<Collider2D>(); }
    static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }

    [Fact]
    public void ValuesSurviveARestartAndResetClearsProgress()
    {
        P.SetString(M.THEME_SETTING_STRING, "gf_theme5");
        TutorialService.SetCompletedIn(scenes_enum.Castle);
        RewardsService.addCoins(4);
        // Values written before ResetStatics can still be read back afterwards.
        ResetStatics();
        Assert.Equal("gf_theme5", P.GetString(M.THEME_SETTING_STRING, ""));
        Assert.True(TutorialService.IsCompletedIn(scenes_enum.Castle));
        Assert.Equal(4u, RewardsService.getCurrentCoinsAmount());
        var reset = Box("reset", 0, 0);
        Add<button>(reset);
        Add<reset_game_button_handler>(reset);
        // Clicking reset, then resetting statics, removes the theme key and the tutorial flag.
        Click(reset);
        ResetStatics();
        Assert.False(P.HasKey(M.THEME_SETTING_STRING) || TutorialService.IsCompletedIn(scenes_enum.Castle));

        var log = new List<string>();
        // Every log message is collected so the serialization component's report can be found; the
        // component runs on the next frame.
        Application.RegisterLogCallback((text, stack, type) => log.Add(text));
        Go("test").AddComponent<test_castle_part_info_serialize>();
        Host.Step();
        Assert.Contains("Castle part info serialization test passed", log);
        AssertNoErrors();
    }

    // as the create-user menu (not in the project) would
    static void User(int id, string name, params int[] ageBoyOrderDeleted)
    {
        // Each profile is a set of keys prefixed with its id. Only as many int fields as are
        // passed get written, so User(0, "Ann", 6, 0, 2) sets age, boy and order but no deleted
        // flag.
        var p = PcWinGamePreferences.Instanse;
        p.SetString("user" + id + "_firstname", name);
        var fields = new[] { "_age", "_boy", "_order", "_deleted" };
        for (int i = 0; i < ageBoyOrderDeleted.Length; i++) p.SetInt("user" + id + fields[i], ageBoyOrderDeleted[i]);
        // users_count rises to id + 1 but never drops, so adding user 2 after users 0 and 1 gives
        // 3.
        p.SetInt("users_count", System.Math.Max(id + 1, p.GetInt("users_count", 0)));
    }

    [Fact]
    public void ProfilesAreShownChosenDeletedAndCreated()
    {
        // Order values put Bob (0) first, Dan (1) next and Ann (2) last. Cid is flagged deleted
        // and is not listed.
        User(0, "Ann", 6, 0, 2);
        User(1, "Bob", 7, 1, 0);
        User(2, "Cid", 8, 1, 1, 1);
        User(3, "Dan", 5, 1, 1);
        // Coins go to the current profile, user 0, and are not seen after switching to Bob.
        RewardsService.addCoins(2);
        Sprite boy = CastleTests.Sq(), girl = CastleTests.Sq();
        GameObject input = Go("input"), play = Go("play"), confirm = Go("confirm", null, false), create = Go("create", null, false),
            menu = Go("profiles", null, false), del = Box("delete", -2, -1, menu), change = Box("change", 2, -1, menu),
            yes = Box("yes", -2, -3, confirm), no = Box("no", 2, -3, confirm), closer = Go("closer"), bar = Box("bar", 0, 4), barIcon = Go("icon");
        var slots = Enumerable.Range(0, 5).Select(i => Box("slot" + i, -4 + 2 * i, 1, menu)).ToArray();
        GameObject[] Texts(string n) { return slots.Select(s => { var t = Go(n, s); t.AddComponent<TextMesh>(); return t; }).ToArray(); }
        GameObject[] names = Texts("name"), ages = Texts("age"), news = Texts("new"), marks = slots.Select(s => Go("mark", s, false)).ToArray();
        Add<button>(yes);
        Add<button>(no);
        Add<close_profiles>(closer, "objectsToHide", new[] { menu }, "objectsToShow", new[] { input, play }).enabled = false;
        Add<profile_choice_menu>(menu, "nameTexts", names, "ageTexts", ages, "iconObjects", slots, "highInput", marks,
            "createNewMeshes", news.Select(n => n.GetComponent<TextMesh>()), "inputColliders", slots.Select(C), "deleteButton", C(del),
            "changeButton", C(change), "closeScriptObject", closer, "boySprite", boy, "girlSprite", girl, "confirmationMenu", confirm,
            "createUserMenu", create, "yesConfirm", yes.GetComponent<button>(), "noConfirm", no.GetComponent<button>(), "menusForIgnoreEvents", new[] { confirm });
        barIcon.AddComponent<SpriteRenderer>();
        Add<profile_bar>(bar, "ageText", Go("barAge").AddComponent<TextMesh>(), "nameText", Go("barName").AddComponent<TextMesh>(),
            "boySprite", boy, "girlSprite", girl, "touchCollider", C(bar), "inputFieldContainer", input,
            "profilesMenu", menu, "playButtonToDisable", play, "iconObject", barIcon, "menusForIgnoreEvents", new[] { menu });
        // Names of the five slots followed by their create-new texts. Only the first free slot
        // after the profiles shows "<Create New>".
        string[] Shown() { return names.Select(Text).Concat(news.Select(Text)).ToArray(); }
        string[] Bar() { return new[] { Text(GameObject.Find("barName")), Text(GameObject.Find("barAge")) }; }
        Sprite Icon(GameObject go) { return go.GetComponent<SpriteRenderer>().sprite; }

        // After two frames the bar shows the current profile, Ann, with the girl icon because her
        // boy flag is 0.
        Host.Steps(2);
        Assert.Equal(new[] { "Ann", "6" }, Bar());
        Assert.Same(girl, Icon(barIcon));
        Click(bar);
        Assert.True(menu.activeSelf);
        Assert.False(input.activeSelf || play.activeSelf);
        // The menu lists profiles in order and marks Ann's slot, index 2, as current.
        Assert.Equal(new[] { "Bob", "Dan", "Ann", "", "", "", "", "", "<Create New>", "" }, Shown());
        Assert.True(marks[2].activeSelf);
        Assert.Same(boy, Icon(slots[0]));
        Click(slots[0]);
        Assert.True(marks[0].activeSelf && !marks[2].activeSelf);
        // Change switches to the selected profile (id 1), closes the menu and shows input and play
        // again.
        Click(change);
        Host.Step();
        Assert.Equal(1, P.GetCurrentID());
        Assert.Equal(0u, RewardsService.getCurrentCoinsAmount());
        Assert.True(!menu.activeSelf && input.activeSelf && play.activeSelf);
        Assert.Equal(new[] { "Bob", "7" }, Bar());
        Assert.Same(boy, Icon(barIcon));

        Click(bar);
        Click(slots[1]);
        Click(del);
        Assert.True(confirm.activeSelf);
        Click(no);
        // Entry 3 of the users list is Dan, shown in slot 1. Answering no leaves him in place.
        Assert.False(confirm.activeSelf || P.GetUsersList()[3].deleted);
        Click(del);
        Click(yes);
        Assert.True(!confirm.activeSelf && P.GetUsersList()[3].deleted);
        // With Dan gone the list closes up and "<Create New>" moves to slot 2. Tapping it opens
        // the create menu instead of choosing a profile.
        Assert.Equal(new[] { "Bob", "Ann", "", "", "", "", "", "<Create New>", "", "" }, Shown());
        Click(slots[2]);
        Assert.True(create.activeSelf && !menu.activeSelf);
        AssertNoErrors();
    }

    GameObject[] points, traces;
    GameObject mouse, marker;
    visual_manager vm;

    // first map: 15 points, 2 traces per segment
    void Map(string theme, string voice)
    {
        GameObject active = Go("active"), inactive = Go("inactive"), trace = Go("traces");
        // Point i stands at x -6 + 2i, so point 0 is at -6, point 1 at -4 and point 2 at -2.
        points = Enumerable.Range(0, 15).Select(i => Box("p", -6 + 2 * i, 0, active)).ToArray();
        foreach (var p in points) Go("i", inactive);
        // Fourteen gaps between fifteen points, with two traces each, give 28 traces.
        traces = Enumerable.Range(0, 28).Select(i => Go("t", trace)).ToArray();
        mouse = Box("mouse", 0, -2);
        mouse.transform.localScale = new Vector3(.5f, .5f, 1);
        marker = Box("marker", 0, 0);
        vm = VoiceManager();
        // Theme voices are given as parallel key and value arrays, so the chosen theme maps to the
        // chosen clip.
        Add<map_episode>(Go("map"), "activeThemePointsContainer", active, "inactiveThemePointsContainer", inactive,
            "unlockingAnimated", Go("unlock"), "currentThemeMarker", marker, "currentMouseMarker", mouse,
            "tracesNumberBetweenThemes", Enumerable.Repeat(2, 14), "tracesContainer", trace, "gotoOtherMapButton", Go("other"),
            "firstThemeArrow", Go("arrow", null, false), "visualManager", vm, "greetingsResources", new[] { "fantastic" },
            "themesForResourcesKeys", new[] { theme }, "themesForResourcesValues", new[] { voice });
    }

    [Fact]
    public void MapUnlocksUpToTheSavedThemeWalksGreetsAndLoadsATappedTheme()
    {
        // Part 1, with theme 3 saved, theme 2 last played and the progress animation requested.
        P.SetInt(M.PART_SETTING_STRING, 1);
        P.SetString(M.THEME_SETTING_STRING, "gf_theme3");
        P.SetString(M.LAST_PLAYED_THEME, "gf_theme2");
        P.SetInt(M.SHOW_PROGRESS_ANIMATION, 1);
        Map("gf_theme3", "hint_p1map1");
        Host.Step();
        // Before the animation only points 0 and 1 show, the hidden marker already sits at point 2
        // (x -2), the mouse is left of -3, and two traces are lit.
        Assert.Equal(new[] { true, true, false }, points.Take(3).Select(p => p.activeSelf));
        Assert.False(points.Skip(3).Any(p => p.activeSelf) || marker.activeSelf);
        Assert.Equal(new Vector2(-2, 0), (Vector2)marker.transform.position);
        Assert.True(mouse.transform.position.x < -3);
        Assert.Equal(2, traces.Count(t => t.activeSelf));
        Assert.Equal("fantastic", vm.currentPlayingId());
        // The greeting plays first, then the clip mapped to gf_theme3.
        Assert.True(Host.RunUntil(() => vm.isPlaying("hint_p1map1"), 120));
        // After the walk, point 2 and the marker show, the mouse is past -3, the first four traces
        // are lit, and the animation flag is saved as 0.
        Host.Steps(180);
        Assert.True(points[2].activeSelf && marker.activeSelf && mouse.transform.position.x > -3);
        Assert.Equal(new[] { true, true, true, true, false }, traces.Take(5).Select(t => t.activeSelf));
        Assert.Equal(0, P.GetInt(M.SHOW_PROGRESS_ANIMATION, 1));
        // Tapping the first point loads that theme's scene.
        Click(points[0]);
        Assert.Equal("gf_theme1", Application.loadedLevelName);
        AssertNoErrors();
    }

    [Fact]
    public void FirstRunOfTheMapSavesTheFirstThemeAndPointsAtIt()
    {
        // A GameObject with this name exists before the map is built; with it the map takes the
        // first-run path checked below.
        Go("signal_first_map_run");
        Map("gf_theme1", "welcome_back");
        Host.Steps(2);
        var start = mouse.transform.position;
        // On a first run the first-map hint plays instead of the theme clip. The arrow, built
        // inactive, has been shown, since GameObject.Find returns only active objects.
        Assert.Equal("hint_p1map1", vm.currentPlayingId());
        Assert.NotNull(GameObject.Find("arrow"));
        Host.Steps(150);
        // The first part, theme and first scene are saved. Only point 0 shows, with the marker on
        // it at x -6, and the mouse neither moves nor lights any trace.
        Assert.Equal(1, P.GetInt(M.PART_SETTING_STRING, 0));
        Assert.Equal("gf_theme1", P.GetString(M.THEME_SETTING_STRING, ""));
        Assert.Equal("gf_theme1", P.GetString(M.PLAYING_THEME_FIRST_SCENE, ""));
        Assert.Equal(new[] { true, false }, points.Take(2).Select(p => p.activeSelf));
        Assert.Equal(new Vector2(-6, 0), (Vector2)marker.transform.position);
        Assert.Equal(start, mouse.transform.position);
        Assert.DoesNotContain(traces, t => t.activeSelf);
        AssertNoErrors();
    }
}
