/*
 * Tests for buttons, button handlers, commands, episodes, the yes/no window, faders, the loading
 * animation and the skip button, each run in a fresh scene from SceneTest. Every test builds
 * GameObjects with Add, which sets fields before the component wakes, and most then call Host.Step
 * once so components run their start before any input. Input goes through Click or Hold, which
 * turn a world point into a screen point with the main camera, set the mouse state and run frames.
 * Most tests end with AssertNoErrors, so an exception logged by the game's code fails the test
 * even when every other assertion holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneFlowTests : SceneTest
{
    /// <summary>
    /// The BoxCollider2D is what a click at the object's world position hits. The release flag is
    /// passed through Add, so the button reads it before it wakes.
    /// </summary>
    private static button Button(string name, float x, float y, bool onRelease = false)
    {
        var go = new GameObject(name, typeof(BoxCollider2D));
        go.transform.position = new Vector3(x, y, 0);
        return Add<button>(go, "handleOnlyReleaseOfButton", onRelease);
    }

    /// <summary>
    /// Counts every Transform in the scene with exactly this name, so clones are counted under
    /// their "(Clone)" names.
    /// </summary>
    private static int Count(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }

    /// <summary>
    /// Unlike Click, this sets only one mouse state and never releases on its own. Calling it
    /// several times in a row models a long hold or a drag to another point while the button is
    /// still down.
    /// </summary>
    private void Hold(float x, float y, bool down, int frames = 1)
    {
        Host.Mouse(MainCamera.WorldToScreenPoint(new Vector3(x, y, 0)), down);
        Host.Steps(frames);
    }

    [Fact]
    public void LoadSceneButtonPressRaisesButtonPressedOnceAndLoadsTheScene()
    {
        Add<scene_event_dispatcher>(new GameObject("flow"));
        var b = Button("to castle", 2, 1);
        Add<load_scene_button_handler>(b.gameObject, "scene", scenes_enum.Castle);
        int pressed = 0;
        // The sender must be the button's GameObject, and the counter shows how many times the
        // event fired.
        b.ButtonPressed += (s, e) => { Assert.Same(b.gameObject, s); pressed++; };
        Host.Step();
        // Clicks the empty point mirrored to the button's left, so the assertion below shows that
        // a miss neither raises the event nor loads a level.
        Click(new Vector3(-2, 1));
        Assert.True(pressed == 0 && Application.loadedLevelName == "");

        Click(b.gameObject);
        Assert.Equal(1, pressed);
        Assert.Equal("Castle", Application.loadedLevelName);
        AssertNoErrors();
    }

    [Fact]
    public void ButtonHandlersDoTheirActs()
    {
        var victim = new GameObject("victim");
        Add<destroy_button_handler>(Button("destroy", -3, 0).gameObject, "target", victim);
        var copy = Host.Prefab(new GameObject("copy"));
        Add<instantiate_button_handler>(Button("instantiate", -1, 0).gameObject, "prefab", copy);
        var shown = new GameObject("shown");
        shown.SetActive(false);
        var setActive = Button("set active", 1, 0);
        Add<set_active_button_handler>(setActive.gameObject, "target", shown, "active", true);
        var kept = new GameObject("kept");
        // The handler is disabled after it wakes, while its button stays active and clickable.
        Add<destroy_button_handler>(Button("disabled", 3, 0).gameObject, "target", kept).enabled = false;
        // a release-only button whose released script is a set_active_command
        var hidden = new GameObject("hidden");
        var command = Add<set_active_command>(new GameObject("command"), "objectToEnable", hidden, "active", false);
        // The command has already hidden its target, so the object is shown again below so that
        // the release can hide it.
        Assert.True(!hidden.activeSelf && !command.enabled); // it ran once on enable and disabled itself
        hidden.SetActive(true);
        var onRelease = Button("on release", 0, 3, true);
        // Assigned after the button woke, so the button must read this field when it is released,
        // not at start.
        onRelease.onReleasedScript = command;
        int pressed = 0;
        setActive.ButtonPressed += (s, e) => pressed++;
        Host.Step();

        Click(new Vector3(-3, 0));
        Assert.False(victim);
        Click(new Vector3(-1, 0));
        // Two clicks on the instantiate button are expected to make two clones of the prefab.
        Click(new Vector3(-1, 0));
        Assert.Equal(2, Count("copy(Clone)"));
        // Held for three frames and then released, followed by one more full click: two presses in
        // all.
        Hold(1, 0, true, 3);
        Hold(1, 0, false);
        Click(new Vector3(1, 0));
        Assert.Equal(2, pressed); // once per press, however long held
        Assert.True(shown.activeSelf); // set, not toggled
        Click(new Vector3(3, 0));
        Assert.True(kept); // a disabled handler ignores presses

        Hold(0, 3, true);
        // Pressing a release-only button must not run its released script yet.
        Assert.True(hidden.activeSelf);
        Hold(0, 3, false);
        // The release ran the command once: the target is hidden and the command disabled itself
        // again.
        Assert.True(!hidden.activeSelf && !command.enabled);
        AssertNoErrors();
    }

    [Fact]
    public void CommandsAndPressedLooks()
    {
        var closing = Add<close_command>(new GameObject("closing")).gameObject;
        var target = new GameObject("target");
        var destroyer = Add<destroy_object>(new GameObject("destroyer"), "target", target);
        Host.Step();
        // After one frame the close command's own GameObject is expected to be gone.
        Assert.False(closing);
        // destroy_object acts on the "Destroy" message, and the assertions after the next frame
        // expect only its target to be destroyed.
        destroyer.gameObject.SendMessage("Destroy");
        Host.Step();
        Assert.True(!target && destroyer);

        var lit = new GameObject("lit", typeof(BoxCollider2D));
        lit.transform.position = new Vector3(-2, 0, 0);
        // lit has ButtonPressedHighlight, while look is a plain collider with a sprite and an
        // Animator, so each pressed look is tested on its own object.
        var blink = highlight_via_blink.AddToGameObject(lit, 0.2f);
        Add<ButtonPressedHighlight>(lit);
        Func<Sprite> sprite = () => Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(.5f, .5f));
        Sprite icon = sprite(), pressedIcon = sprite();
        var look = new GameObject("look", typeof(SpriteRenderer), typeof(BoxCollider2D));
        look.transform.position = new Vector3(2, 0, 0);
        var sr = look.GetComponent<SpriteRenderer>();
        sr.sprite = icon;
        var animator = look.AddComponent<Animator>();
        Add<button_pressed_sprite_change>(look, "pressedIcon", pressedIcon);
        Host.Step();

        Hold(-2, 0, true, 2);
        Assert.True(blink.IsGameObjectHighlighted());
        // The mouse stays down but moves off the collider to the origin, and the highlight must
        // end.
        Hold(0, 0, true);
        Assert.False(blink.IsGameObjectHighlighted()); // dragged off
        Hold(0, 0, false);

        Hold(2, 0, true, 2);
        // While the object is pressed it shows the pressed sprite and its Animator is off, and
        // both are restored on release.
        Assert.True(sr.sprite == pressedIcon && !animator.enabled);
        Hold(2, 0, false);
        Assert.True(sr.sprite == icon && animator.enabled);
        look.GetComponent<BoxCollider2D>().enabled = false;
        Hold(2, 0, true);
        Assert.Same(icon, sr.sprite); // no pressed look without an active collider
        AssertNoErrors();
    }

    [Fact]
    public void Activity59PlaysIncorrectOnlyForOtherButtonsWhileTheEpisodeRuns()
    {
        var vm = VoiceManager();
        var wrong = Button("wrong", -2, 0);
        var right = Button("right", 2, 0);
        var episode = Add<button_pressed_episode>(new GameObject("episode"), "targetButtonScript", right);
        // The handler watches both buttons, but the episode finishes only when right is pressed.
        Add<activity_59_incorrect_button_handler>(new GameObject("a59"), "buttons", new[] { wrong, right },
            "episode", episode, "visualManager", vm);
        Host.Step();
        Click(wrong.gameObject);
        Assert.Equal("incorrect_checkmate", vm.currentPlayingId());
        // Stopped so that the check after the right click sees only what that click plays.
        vm.stop();
        Click(right.gameObject);
        // Pressing the episode's own target finishes it and plays no incorrect sound.
        Assert.True(!vm.isPlaying() && episode.IsEpisodeFinished());
        Click(wrong.gameObject);
        Assert.False(vm.isPlaying()); // the episode is over
        AssertNoErrors();
    }

    [Fact]
    public void YesNoWindowCallsTheChosenHandlerOnceAndGoes()
    {
        var vm = VoiceManager();
        var prefab = new GameObject("window");
        var yes = Button("yes", -1, 0);
        var no = Button("no", 1, 0);
        // As children of the prefab, both buttons are copied along with each window it makes.
        yes.transform.parent = no.transform.parent = prefab.transform;
        Add<yes_no_window>(prefab, "yesButton", yes, "noButton", no, "questionSound", "incorrect_checkmate");
        Host.Prefab(prefab);
        string chosen = "";
        yes_no_window.create(prefab, (s, e) => chosen += "yes", (s, e) => chosen += "no", vm, true);
        Assert.True(yes_no_window.instantiated());
        Assert.Equal("incorrect_checkmate", vm.currentPlayingId());
        Host.Step();
        Click(new Vector3(1, 0));
        // The second click at the same point finds no window, so chosen stays "no" and the handler
        // ran once.
        Click(new Vector3(1, 0));
        Assert.True(chosen == "no" && !yes_no_window.instantiated());
        Assert.Equal(0, Count("window(Clone)"));
        AssertNoErrors();
    }

    [Fact]
    public void SceneChangeKeepsDontDestroyOnLoadObjectsAndTheirFaders()
    {
        var fader = Host.Prefab(new GameObject("fader"));
        // The same fader prefab is given for both menu and reward faders, so every clone counted
        // below is named "fader(Clone)".
        var screen = Add<fade_screen>(new GameObject("fade_screen"), "menuFaderPrefab", fader, "rewardFaderPrefab", fader);
        var flow = Add<scene_event_dispatcher>(new GameObject("flow")).gameObject;
        Assert.Same(flow, scene_event_dispatcher.getSceneFlowControllerObject());
        Add<fade_screen_adder>(new GameObject("menu"), "prefab", fader);
        Add<load_scene_button_handler>(Button("home", 2, 2).gameObject, "scene", scenes_enum.MainMenu);
        // The menu's adder makes its fader clone as soon as it wakes, before any frame runs.
        Assert.Equal(1, Count("fader(Clone)"));
        Host.Step();

        Click(new Vector3(2, 2));
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // After the load, the fade screen still exists while the dispatcher's object is gone, its
        // static getter returns null and no fader clone is left.
        Assert.True(screen && !flow);
        Assert.Null(scene_event_dispatcher.getSceneFlowControllerObject());
        Assert.Equal(0, Count("fader(Clone)"));

        // the new scene (own camera) has its own copy, which goes; the kept one serves its adders
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        // Unity's overloaded bool test is false for the second fade_screen, which is expected to
        // be destroyed at once because one was kept from the earlier scene.
        Assert.False(Add<fade_screen>(new GameObject("fade_screen"), "menuFaderPrefab", fader));
        Add<fade_screen_adder>(new GameObject("menu"), "prefab", fader);
        Assert.Equal(1, Count("fader(Clone)"));
        AssertNoErrors();
    }

    [Fact]
    public void FadersStackPerHolder()
    {
        var menuFader = Host.Prefab(new GameObject("menuFader"));
        var rewardFader = Host.Prefab(new GameObject("rewardFader"));
        Add<fade_screen>(new GameObject("fade_screen"), "menuFaderPrefab", menuFader, "rewardFaderPrefab", rewardFader);
        var adder = Add<fade_screen_adder>(new GameObject("adder"), "prefab", menuFader);
        var a = GameObject.Find("menuFader(Clone)");
        // A plain object works as a holder key, so fade_screen can track holders that are not
        // components.
        var comics = new object();
        fade_screen.EnableNormal(comics);
        var b = GameObject.Find("rewardFader(Clone)");
        Assert.True(!a.activeSelf && b.activeSelf); // only the top one shows

        // Disabling the adder removes its fader, but the reward fader, pushed later, stays on top
        // and visible.
        fade_screen.EnableS(adder, menuFader); // a holder again: its own fader back on top, no new one
        Assert.True(a.activeSelf && !b.activeSelf);
        fade_screen.EnableNormal(comics);
        Assert.True(!a.activeSelf && b.activeSelf);
        adder.enabled = false; // the lower one goes, the top one stays shown
        Host.Step();
        Assert.True(!a && b.activeSelf);
        fade_screen.Disable(comics);
        Host.Step();
        Assert.False(b);
        AssertNoErrors();
    }

    [Fact]
    public void LoadingSquaresAllAppearOneByOne()
    {
        var dark = Host.Prefab(new GameObject("dark"));
        var light = Host.Prefab(new GameObject("light"));
        var holder = new GameObject("loading");
        // A grid of 4 by 2 squares from two alternating prefabs gives 8 children of holder after
        // one frame.
        var anim = Add<scene_loading_animation>(holder, "prefabs", new[] { dark, light }, "horizontalSquares", 4,
            "verticalSquares", 2, "appearanceDelay", 0.2f, "squareSize", 1f);
        Host.Step();
        var squares = holder.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        Assert.Equal(8, squares.Count);
        int shown = squares.Count(s => s.activeSelf);
        // Each frame at most one more square may become active, and the loop stops once the
        // animation reports completion or after the step limit of 600.
        Assert.True(Host.RunUntil(() =>
        {
            int now = squares.Count(s => s.activeSelf);
            Assert.InRange(now - shown, 0, 1);
            shown = now;
            return anim.IsAnimationCompleted;
        }, 600));
        Assert.All(squares, s => Assert.True(s.activeSelf));
        // Worked: 8 squares × 0.2 s = 1.6 s, plus 1 s, gives about 2.6 s. The range leaves room
        // for frame timing.
        Assert.InRange(Time.time, 2.5f, 2.8f); // 8 squares 0.2 s apart, then 1 s
        Assert.Equal(4, squares.Count(q => q.name == "light(Clone)")); // prefabs alternate
        AssertNoErrors();
    }

    private static button_pressed_episode Waiting(GameObject holder)
    {
        // The target button sits at (-3, -3), where no test clicks, so the episode never finishes
        // by itself.
        var e = Add<button_pressed_episode>(holder, "targetButtonScript", Button("never pressed", -3, -3));
        // Disabled so that only the episodes manager can start it.
        e.enabled = false;
        return e;
    }

    // an episodes_manager running an episode, then a group of two; a hint and a skip button
    private static (AbstractEpisode[], GameObject, GameObject) SkipScene(bool checkOnStart)
    {
        var holder = new GameObject("episodes");
        holder.SetActive(false);
        var first = Waiting(holder);
        var inner = new[] { Waiting(holder), Waiting(holder) };
        var group = Add<consecutive_episodes_group>(holder, "episodes", inner);
        group.enabled = false;
        var manager = Add<episodes_manager>(holder, "episodes", new List<AbstractEpisode> { first, group });
        holder.SetActive(true);
        var hint = new GameObject("hint");
        var skip = new GameObject("skip", typeof(BoxCollider2D));
        skip.transform.position = new Vector3(3, 3);
        Add<skip_instructions>(skip, "episodesManager", manager, "whatToDisable", new List<GameObject> { hint },
            "neverCheckSkipOnStart", !checkOnStart);
        // The group and its two inner episodes are flattened into one array so a test can check
        // every episode at once.
        return (new AbstractEpisode[] { first, group, inner[0], inner[1] }, hint, skip);
    }

    [Fact]
    public void SkipDisablesObjectsFinishesAllEpisodesAndSkipsTheNextScene()
    {
        var (episodes, hint, skip) = SkipScene(false);
        Host.Steps(3);
        // After three frames the manager has started only the first episode, and the group has not
        // started.
        Assert.True(episodes[0].enabled && !episodes[0].IsEpisodeFinished() && !episodes[1].enabled);

        Click(skip);
        Assert.False(hint.activeSelf || skip.activeSelf);
        Assert.All(episodes, e => Assert.True(e.IsEpisodeFinished()));
        Host.Steps(3);
        // Even a few frames after the skip, no finished episode is started.
        Assert.False(episodes[1].enabled || episodes[2].enabled); // nothing starts after a skip

        // the next scene's skip_instructions that checks on start skips at once, once
        Application.LoadLevel("next");
        Host.Step();
        (episodes, hint, skip) = SkipScene(true);
        Host.Steps(2);
        Assert.True(!hint.activeSelf && episodes.All(e => e.IsEpisodeFinished()));
        // Read with a default of 1, so 0 shows that the flag stays stored as 0 after the automatic
        // skip used it.
        Assert.Equal(0, GamePreferences.GetInt("USE_SKIP_BUTTON_ON_NEXT_SCENE_gf_p2theme13", 1));
        AssertNoErrors();
    }

    private class TwoSteps : TestEpisode
    {
        public int secondSteps;
        /// <summary>
        /// The first step immediately starts the second, so SecondStep runs during Start.
        /// </summary>
        private void Start() { testStepsAmount = 2; StartFirstTestStep(); }
        protected override void FirstStep() { StartNextTestStep(); }
        protected override void SecondStep() { secondSteps++; }
        public void Next() { StartNextTestStep(); }
    }

    [Fact]
    public void TestEpisodeStepThatStartsTheNextOneMovesOn()
    {
        var episode = Add<TwoSteps>(new GameObject("steps"));
        Host.Step();
        episode.Next();
        // secondSteps equals 1, so Next did not rerun the second step and instead finished the
        // two-step episode.
        Assert.True(episode.IsEpisodeFinished() && episode.secondSteps == 1);
    }
}
