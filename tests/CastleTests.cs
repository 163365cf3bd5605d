/*
 * Scene tests for changing castle styles. Helpers build a castle with two slots, each holding six
 * style parts, and a five-slot menu prefab. Tests tap parts, pick menu items and buy, then check
 * coins, which parts are active and what the preferences save. VoiceScene adds a voice manager, a
 * home button and the tutorial and usual scripts. Until records each spoken voice id into said, so
 * tests can check the order of the tutorial's lines. ResetStatics between builds makes a new
 * castle read only what was saved.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CastleTests : SceneTest
{
    /// <summary>
    /// 100 by 100 pixels with a centred pivot. Box gives every part a renderer, and Lit reads that
    /// renderer's colour.
    /// </summary>
    internal static Sprite Sq() { return Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(.5f, .5f)); }

    /// <summary>
    /// parent is tested through the engine's bool conversion, so a null parent leaves the object at
    /// the root.
    /// </summary>
    internal static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The position is local to the parent. With sprite false, the object gets a collider but no
    /// renderer, which is how buy buttons are built.
    /// </summary>
    internal static GameObject Box(string name, GameObject parent, float x, float y, bool sprite = true)
    {
        var go = Go(name, parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (sprite) go.AddComponent<SpriteRenderer>().sprite = Sq();
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    // slots 01, 02 in every style (t shown), the 5-slot menu prefab
    static castle_part_changer Castle()
    {
        var menu = new GameObject("menu");
        menu.transform.position = new Vector3(0, -2, 0);
        menu.AddComponent<ui_list>();
        // i from 0 to 4 puts the slots at x -4, -2, 0, 2 and 4, two units below the menu's own y
        // of -2.
        for (int i = 0; i < 5; i++)
        {
            var slot = Box("slot" + i, menu, -4 + 2 * i, 0);
            var icons = new[] { "highlight", "star", "owned", "price" }.Select(n => Go(n, slot)).ToArray();
            var buy = Box("buy", slot, 0, -1.5f, false);
            Add<button>(buy);
            // Add takes name and value pairs. The star is the item's only price-related icon, and
            // the TextMesh on the price child shows the texts that the first test expects to be 1
            // to 5.
            Add<ui_element_of_list>(slot, "indexInList", i, "highlight", icons[0], "priceRelatedIcons", new[] { icons[1] },
                "alreadyPurchasedIcon", icons[2], "buttonBuy", buy, "priceText", icons[3].AddComponent<TextMesh>());
        }
        // After this call, Menu() finds nothing until a second tap opens a menu, as the tests
        // assert before any opening.
        Host.Prefab(menu);
        var castle = new GameObject("castle");
        // Twelve parts named style_slot, such as t_01 or m_02: slot 01 sits at x -2 and slot 02 at
        // x 2. Only the t style starts active.
        foreach (var slot in new[] { "01", "02" })
            foreach (var s in new[] { "t", "v", "j", "m", "f", "a" })
            {
                var part = Box(s + "_" + slot, castle, slot == "01" ? -2 : 2, 3);
                part.AddComponent<castle_part>();
                part.SetActive(s == "t");
            }
        return Add<castle_part_changer>(castle, "prefabOfNewMenu", menu);
    }

    /// <summary>
    /// Searches direct children only and returns null when nothing matches, so A on a missing name
    /// throws.
    /// </summary>
    static GameObject F(Component c, string name) { foreach (Transform t in c.transform) if (t.name == name) return t.gameObject; return null; }
    static bool A(Component c, string name) { return F(c, name).activeSelf; }
    /// <summary>
    /// A highlighted part is tinted, so its red channel drops below 1.
    /// </summary>
    static bool Lit(GameObject part) { return part.GetComponent<SpriteRenderer>().color.r < 1; }
    static ui_list Menu() { return Object.FindObjectOfType<ui_list>(); }
    /// <summary>
    /// Sorting by getIndexInList makes items[i] slot i, whatever the child order is.
    /// </summary>
    static ui_element_of_list[] Items() { return Menu().GetComponentsInChildren<ui_element_of_list>().OrderBy(i => i.getIndexInList()).ToArray(); }
    static uint Coins() { return RewardsService.getCurrentCoinsAmount(); }

    [Fact]
    public void TwoTapsOpenTheMenuAndBuyingSwitchesTheSavedStyle()
    {
        RewardsService.addCoins(3);
        var castle = Castle();
        var t01 = F(castle, "t_01");
        // The first tap only highlights the part; no menu opens yet.
        Click(t01);
        Assert.True(Lit(t01));
        Assert.Null(Menu());
        Click(t01);
        // Gives the opened menu a frame to start before its items are read.
        Host.Step();
        var items = Items();
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, items.Select(i => F(i, "price").GetComponent<TextMesh>().text));
        // Items map to the styles after t: item 0 is v, 1 is j, 2 is m, 3 is f and 4 is a, costing
        // index plus one coins.
        Click(items[1].gameObject);
        Host.Step();
        // The selected item shows its highlight and buy button and hides its price star; the other
        // items show neither.
        Assert.True(A(items[1], "highlight") && A(items[1], "buy") && !A(items[1], "star"));
        Assert.False(A(items[0], "highlight") || A(items[0], "buy"));
        Click(F(items[1], "buy"));
        Assert.Null(Menu());
        // Buying j costs 2 coins, so 3 - 2 = 1 coin is left, and j replaces t in slot 01.
        Assert.Equal(1u, Coins());
        Assert.True(A(castle, "j_01") && !t01.activeSelf);

        Object.Destroy(castle.gameObject);
        Host.Step();
        ResetStatics();
        castle = Castle();
        // castle_parts_loader restores the saved choice on the new castle: j in slot 01, while
        // slot 02 keeps the default t.
        new GameObject("loader").AddComponent<castle_parts_loader>();
        Host.Step();
        Assert.True(A(castle, "j_01") && A(castle, "t_02") && !A(castle, "t_01"));
        AssertNoErrors();
    }

    [Fact]
    public void TooFewCoinsChangeNothingAndOwnedStylesAreFree()
    {
        RewardsService.addCoins(1);
        // Marks m in slot 01 as bought before the castle exists, so its item shows as owned.
        CastlePreferencesService.SaveInfoAboutPurchase("01", "m");
        var castle = Castle();
        var t01 = F(castle, "t_01");
        Click(t01);
        // Tapping another part moves the highlight away from t_01. The next tap on t_01 counts as
        // a first tap again and opens no menu.
        Click(F(castle, "t_02"));
        Assert.False(Lit(t01));
        Click(t01);
        Assert.Null(Menu());
        Click(t01);
        Host.Step();
        var items = Items();
        Assert.True(A(items[2], "owned") && !A(items[2], "star"));
        Assert.True(A(items[4], "star") && !A(items[4], "owned"));
        // a costs 5 coins but only 1 is held, so nothing changes and nothing is saved.
        castle.TryToReplaceStyleOfPart("01", "a");
        Assert.True(Coins() == 1 && t01.activeSelf);
        Assert.False(CastlePreferencesService.HasStyleBeenPurchased("01", "a") || CastlePreferencesService.HasNonDefaultStyleBeenChosen("01"));
        // m is already owned, so choosing it keeps the coin count at 1 and still saves and shows
        // the style.
        castle.TryToReplaceStyleOfPart("01", "m");
        Assert.Equal(1u, Coins());
        Assert.Equal("m", CastlePreferencesService.GetIdOfSelectedStyle("01"));
        Assert.True(A(castle, "m_01") && !t01.activeSelf);
        AssertNoErrors();
    }

    /// <summary>
    /// Set by VoiceScene and read by Until: said collects voice ids in the order they were first
    /// heard.
    /// </summary>
    GameObject[] arrows;
    visual_manager vm;
    readonly List<string> said = new List<string>();

    castle_part_changer VoiceScene(out GameObject home)
    {
        var castle = Castle();
        var panel = new GameObject("stars");
        Add<rewards_system>(new GameObject("rewards"), "RewardPanel", panel, "coinsText", panel.AddComponent<TextMesh>());
        vm = VoiceManager();
        home = Box("home", null, 4, -4.5f);
        Add<button>(home);
        // The home button loads the main menu scene; the last test checks this by the loaded
        // level's name.
        Add<load_scene_button_handler>(home, "scene", scenes_enum.MainMenu);
        // Four inactive arrows. The tutorial activates them one by one, and the tests wait on
        // each.
        arrows = Enumerable.Range(0, 4).Select(i => Go("arrow", null, false)).ToArray();
        var go = new GameObject("scripts");
        var tutorial = Add<tutorial_castle_script>(go, "visualManager", vm, "castlePartChanger", castle, "homeButton", home,
            "partsTohighlight", new[] { F(castle, "t_01").GetComponent<castle_part>() }, "arrowToPart1", arrows[0],
            "arrowToPart2", arrows[1], "arrowToBuyButton", arrows[2], "arrowToHomeButton", arrows[3]);
        var usual = Add<usual_castle_script>(go, "visualManager", vm, "castlePartChanger", castle, "homeButton", home.GetComponent<button>());
        // The selector decides between tutorial and usual: a first visit runs the tutorial, and
        // after SetCompletedIn the tutorial stays disabled.
        Add<castle_script_selector>(go, "tutorialScript", tutorial, "usualScript", usual);
        return castle;
    }

    void Until(System.Func<bool> done)
    {
        Assert.True(Host.RunUntil(() =>
        {
            // The engine's bool conversion treats a destroyed vm as false. An id equal to the last
            // recorded one is not added again, so a line heard over many steps counts once.
            var id = vm ? vm.currentPlayingId() : null;
            if (id != null && said.LastOrDefault() != id) said.Add(id);
            return done();
        }, 3000));
    }

    /// <summary>
    /// Lines(4, 3) yields extra_first_build_castle4, 5 and 6.
    /// </summary>
    static IEnumerable<string> Lines(int from, int count) { return Enumerable.Range(from, count).Select(i => "extra_first_build_castle" + i); }
    /// <summary>
    /// A tap is allowed when the object's collider is enabled.
    /// </summary>
    static bool On(GameObject go) { return go.GetComponent<Collider2D>().enabled; }

    [Fact]
    public void FirstVisitRunsTheTutorialAllowingOnlyTheNextTap()
    {
        RewardsService.addCoins(2);
        var castle = VoiceScene(out var home);
        var t01 = F(castle, "t_01");
        Until(() => arrows[0].activeSelf);
        Assert.Equal(Lines(4, 3), said);
        // After the first three lines, only t_01 can be tapped and it is highlighted; home and
        // t_02 are blocked.
        Assert.True(Lit(t01) && On(t01));
        Assert.False(On(home) || On(F(castle, "t_02")));
        Click(t01);
        Until(() => arrows[1].activeSelf && !vm.isPlaying());
        // Two steps let the opened menu start before its items are read.
        Host.Steps(2);
        Assert.Equal(Lines(7, 3), said.Skip(3));
        var items = Items();
        // Only the first two items accept taps. Two coins cover item 0 (price 1) and item 1 (price
        // 2).
        Assert.True(On(items[0].gameObject) && On(items[1].gameObject));
        Assert.False(On(items[2].gameObject) || On(items[4].gameObject) || On(home));
        // Tapping item 4 plays can_not_afford and leaves nothing selected.
        Click(items[4].gameObject);
        Assert.Equal("can_not_afford", vm.currentPlayingId());
        Assert.Equal(-1, Menu().GetSelectedIndex());
        Click(items[0].gameObject);
        Until(() => arrows[2].activeSelf && !vm.isPlaying());
        Assert.True(On(F(items[0], "buy")));
        Assert.False(On(items[1].gameObject) || On(home));
        // Buying v, item 0, costs 1 coin (2 - 1 = 1) and ends the tutorial with its last two lines
        // and the home arrow.
        Click(F(items[0], "buy"));
        Until(() => arrows[3].activeSelf);
        Assert.Equal(Lines(10, 2), said.Skip(said.Count - 2));
        Assert.True(On(home) && A(castle, "v_01"));
        Assert.False(On(F(castle, "t_02")) || On(F(castle, "v_01")));
        Assert.Equal(1u, Coins());
        // The usual script stays disabled even after the tutorial finishes.
        Assert.False(Object.FindObjectOfType<usual_castle_script>().enabled);
        AssertNoErrors();
    }

    [Fact]
    public void LaterVisitsWelcomeJudgeSelectionsAndSayGoodbye()
    {
        // With the tutorial marked done, ResetStatics makes the new scene read that state.
        TutorialService.SetCompletedIn(scenes_enum.Castle);
        RewardsService.addCoins(1);
        ResetStatics();
        var castle = VoiceScene(out var home);
        Until(() => said.Count > 0 && !vm.isPlaying());
        Assert.Equal(new[] { "welcome_back" }, said);
        Assert.False(Object.FindObjectOfType<tutorial_castle_script>().enabled);
        Click(F(castle, "t_01"));
        Click(F(castle, "t_01"));
        Host.Step();
        // Item 4 costs 5 coins against the 1 held, so only can_not_afford plays.
        Click(Items()[4].gameObject);
        Assert.Equal("can_not_afford", vm.currentPlayingId());
        Click(Items()[0].gameObject);
        // An affordable pick is praised with one of these lines.
        Assert.Contains(vm.currentPlayingId(), new[] { "fantastic", "perfect", "look_great", "favourite_piece", "love_it", "wonderful" });
        Click(home);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal("leave", vm.currentPlayingId());
        // The voice manager is destroyed after the leave line, which the engine's bool conversion
        // reports as false.
        Until(() => !vm);
        AssertNoErrors();
    }
}
