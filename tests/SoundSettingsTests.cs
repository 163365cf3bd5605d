/*
 * Tests voice playback through visual_manager, including the subtitle bubble, talking animation
 * and timed sprite highlight, and also subtitle wrapping, the skip button, the volume sliders, the
 * full-screen toggle and the quit confirmation. Each test builds its scene with SceneTest's Add
 * and VoiceManager helpers, drives frames and the mouse through Host, and ends by asserting that
 * no exception was logged. The slider test calls ResetStatics in the middle to model a new run, so
 * a volume survives only if it was saved.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundSettingsTests : SceneTest
{
    [Fact]
    public void VoicePlaysForItsClipWithSubtitleBubbleTalkAndHighlight()
    {
        var vm = VoiceManager();
        var animator = new GameObject("character", typeof(Animator)).GetComponent<Animator>();
        // SetBool type with "welcome_back" among its ids: the "talk" bool should follow that
        // voice.
        Add<character_talk_manager>(animator.gameObject, "visualManager", vm, "talkingAnimator", animator,
            "idsToTalk", new[] { "welcome_back" }, "type", character_talk_manager.Type.SetBool);
        var piece = SpriteObject("piece", 1, 1).GetComponent<SpriteRenderer>();
        // The highlight covers 0.1 s to 0.3 s of the voice and turns the piece red.
        Add<highlight_piece_on_sound_part_play>(piece.gameObject, "theGameObjects", new[] { piece.gameObject }, "visualManager", vm,
            "soundId", "welcome_back", "startTime", .1f, "duration", .2f, "spriteHighlightColor", Color.red);
        bool done = false;
        // Local iterator that waits for PlaySound to finish and then sets done, so the test can
        // wait on it.
        IEnumerator Run() { yield return vm.StartCoroutine(Coroutines.PlaySound("welcome_back", vm)); done = true; }
        vm.StartCoroutine(Run());

        Assert.True(vm.isPlaying() && vm.isPlaying("welcome_back") && !vm.isPlaying("leave"));
        Assert.Equal("welcome_back", vm.currentPlayingId());
        var bubble = vm.GetComponentInChildren<Bubble>();
        Assert.Equal("...", bubble.Text.GetComponent<TextMesh>().text.Trim());
        // Each assertion on the bubble is made while the voice is playing, before any frame runs.
        Assert.Equal(Vector3.zero, bubble.transform.localPosition); // the description gives no x, y
        Assert.Equal((Vector2)bubble.Text.renderer.bounds.size, bubble.Size);
        Host.Step();
        Assert.True(animator.GetBool("talk"));
        // Worked: once time passes 0.2 s it is inside the 0.1–0.3 s window, so the piece is red.
        Host.RunUntil(() => Time.time > .2f);
        Assert.Equal(Color.red, piece.color);

        Assert.True(Host.RunUntil(() => done, 60));
        Assert.InRange(Time.time, .49f, .54f); // blank.wav lasts 0.5 s
        Assert.False(vm.isPlaying());
        Assert.Null(vm.currentPlayingId());
        // Once the voice ends, the bubble is destroyed and the talk bool and piece color reset a
        // frame later.
        Assert.False(bubble);
        Host.Step();
        Assert.False(animator.GetBool("talk"));
        Assert.Equal(Color.white, piece.color);
        AssertNoErrors();
    }

    [Fact]
    public void SubtitleTextIsWrappedToTheMaximumWidth()
    {
        VoiceManager();
        const string line = "the knight jumps over the other pieces in the shape of a letter";
        // Wrapped to 4 units, the text must end up between 2 and 4 wide, contain a line break, and
        // keep every word in order.
        var text = Object.FindObjectOfType<TextFactory>().CreateText(line, maxWidth: 4f);
        var shown = text.GetComponent<TextMesh>().text;
        Assert.InRange(text.renderer.bounds.size.x, 2f, 4f);
        Assert.Contains("\n", shown);
        Assert.Equal(line, string.Join(" ", shown.Split(new[] { ' ', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries)));
    }

    [Fact]
    public void SkipStopAndUnknownIdsEndTheVoice()
    {
        var vm = VoiceManager();
        var episode = Add<reward_episode>(new GameObject("episode"));
        episode.enabled = false;
        var skip = SpriteObject("skip", 1, 1);
        var shown = skip.GetComponent<SpriteRenderer>();
        Add<camera_follower>(skip);
        // The skip entry ties the "welcome_back" resource to the episode that a skip must finish.
        Add<SkipButton>(skip, "visualManager", vm, "skipResourcesInfo",
            new[] { new SkipButton.SkipInformation { resource = "welcome_back", episodes = new AbstractEpisode[] { episode } } },
            "colliderSkipper", skip.AddComponent<BoxCollider2D>(), "skipButtonRenderer", shown);
        Host.Step();
        Assert.False(shown.enabled);
        // "leave" has no skip entry, so the skip renderer stays hidden.
        vm.play("leave"); // not skippable
        Host.Step();
        Assert.False(shown.enabled);
        vm.play("welcome_back");
        Host.Step();
        Assert.True(shown.enabled);
        // One click stops the voice, finishes the listed episode and hides the button again.
        Click(skip);
        Assert.False(vm.isPlaying());
        Assert.True(episode.IsEpisodeFinished());
        Assert.False(shown.enabled);

        vm.play("welcome_back");
        // stop clears the current id at once, and the bubble is gone after one frame.
        vm.stop();
        Assert.False(vm.isPlaying("welcome_back"));
        Assert.Null(vm.currentPlayingId());
        Host.Step();
        Assert.Null(Object.FindObjectOfType<Bubble>());

        vm.play("leave");
        // An unknown id also stops the voice that was playing, since nothing is playing
        // afterwards.
        vm.play("no_such_voice"); // a mistake: nothing plays, nothing breaks
        Assert.False(vm.isPlaying());
        bool done = false;
        IEnumerator Run() { yield return vm.StartCoroutine(Coroutines.PlaySound("no_such_voice", vm)); done = true; }
        vm.StartCoroutine(Run());
        // PlaySound on an unknown id completes within one frame instead of waiting.
        Host.Step();
        Assert.True(done);
        vm.playSoundEffect("no_such_effect", 1f);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(typeof(SoundVolumeBinder))]
    [InlineData(typeof(MusicVolumeBinder))]
    public void DraggingTheHandleSetsAndKeepsTheVolumeAndLightsTheMarks(System.Type binderType)
    {
        // Reads the volume from the store that matches the binder under test.
        float Volume() => binderType == typeof(SoundVolumeBinder) ? visual_manager.GetCurrentVolume() : BackgroundMusicController.GetInstance().Volume;
        var menu = new GameObject("settings");
        Add<fade_screen_adder>(menu);
        var go = new GameObject("slider");
        go.transform.parent = menu.transform;
        // Kept inactive while the binder, slider and view are added, so all three are configured
        // before any wakes.
        go.SetActive(false);
        var handle = new GameObject("handle", typeof(BoxCollider2D));
        handle.transform.parent = go.transform;
        var mark = Host.Prefab(SpriteObject("mark", 1, .5f));
        mark.AddComponent<highlight_via_blink>();
        var binder = (AbstractFloatValueBinder)go.AddComponent(binderType);
        binder.Value = 0; // saved so by an earlier run
        // Width 4 centered at x = 0: the handle runs from -2 at volume 0 to 2 at volume 1.
        Add<slider>(go, "binder", binder, "width", 4f, "regulator", handle.GetComponent<Collider2D>());
        Add<slider_discrete_view>(go, "markPrefab", mark, "padding", 0f);
        go.SetActive(true);
        Host.Steps(2);
        var marks = go.GetComponentsInChildren<highlight_via_blink>();
        Assert.Equal(new[] { -2f, -1f, 0f, 1f }, marks.Select(m => m.transform.position.x));
        Assert.Equal(-2f, handle.transform.position.x); // volume 0 at first
        Assert.Equal(new[] { true, false, false, false }, marks.Select(m => m.IsGameObjectHighlighted()));

        // Presses at from, moves to to while held, releases there, then runs three frames.
        void Drag(float from, float to)
        {
            Host.Mouse(MainCamera.WorldToScreenPoint(new Vector3(from, 0)), true);
            Host.Mouse(MainCamera.WorldToScreenPoint(new Vector3(to, 0)), true);
            Host.Mouse(MainCamera.WorldToScreenPoint(new Vector3(to, 0)), false);
            Host.Steps(3);
        }
        // Dragged past the right end, the volume clamps to 1 and the handle to x = 2.
        Drag(-2, 9); // held past the right end
        Assert.Equal(1f, Volume());
        Assert.Equal(2f, handle.transform.position.x, 3);
        Assert.All(marks, m => Assert.True(m.IsGameObjectHighlighted()));
        Drag(2, .2f);
        Host.Mouse(MainCamera.WorldToScreenPoint(new Vector3(1.5f, 0)), false); // released: moving changes nothing
        Host.Step();
        // Worked: x = 0.2 maps to (0.2 + 2) / 4 = 0.55. The later mouse move was made after
        // release, so it changes nothing.
        Assert.Equal(.55f, Volume(), 3);
        Assert.Equal(.2f, handle.transform.position.x, 3);
        Assert.Equal(new[] { true, true, false, false }, marks.Select(m => m.IsGameObjectHighlighted()));
        if (binderType == typeof(MusicVolumeBinder))
            Assert.Equal(.55f, BackgroundMusicController.GetInstance().GetComponent<AudioSource>().volume, 3);

        menu.SetActive(false); // closing the menu saves the preferences
        // Forgets every singleton, as a new run would, so the volume must come back from saved
        // preferences.
        ResetStatics();
        Assert.Equal(.55f, Volume(), 3);
        AssertNoErrors();
    }

    private static button Button(string name, float x)
    {
        var go = new GameObject(name, typeof(BoxCollider2D));
        go.transform.position = new Vector3(x, 0, 0);
        // A plain button with default fields, pressed through its collider.
        return Add<button>(go);
    }

    [Fact]
    public void FullScreenToggleFollowsTheScreenAndQuitAsksFirst()
    {
        var options = new GameObject("options");
        var toggle = Add<Toggle>(options);
        var fullScreen = Add<fullscreen_options>(options, "toggle", toggle);
        // never_sleep sets the sleep timeout as soon as it wakes, before any frame.
        Add<never_sleep>(options);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Host.Step();
        Assert.False(toggle.isOn);
        // Worked: 1024x768 gives 19.2 × 768 / 1024 = 14.4 units tall, half of which is 7.2.
        Assert.Equal(7.2f, MainCamera.orthographicSize, 3); // 19.2 units across 1024x768
        Screen.fullScreen = true;
        Host.Step();
        Assert.True(toggle.isOn);
        // Calls the handler that the toggle's change event would call, turning full screen off.
        fullScreen.OnCheck(false); // the toggle's change event
        Host.Step();
        Assert.False(Screen.fullScreen || toggle.isOn);

        var window = new GameObject("window");
        window.SetActive(false);
        button quitButton = Button("quit", 0), yes = Button("yes", -3), no = Button("no", 3);
        // A collider that is already off must stay off when the dialog closes and colliders are
        // turned back on.
        var alreadyOff = new GameObject("off", typeof(BoxCollider2D)).GetComponent<Collider2D>();
        alreadyOff.enabled = false;
        var holder = new GameObject("quit handler");
        holder.SetActive(false);
        var quit = Add<application_quit>(holder, "confirmationWindow", window, "yesButton", yes, "noButton", no,
            "whatToDisable", new List<Collider2D> { quitButton.GetComponent<Collider2D>(), alreadyOff });
        // Disabled before the holder activates, so the quit handler runs only when the quit
        // button's release enables it.
        quit.enabled = false;
        holder.SetActive(true);
        quitButton.onReleasedScript = quit;

        // The press shows the window and disables the listed colliders, the quit button's among
        // them.
        Click(quitButton.gameObject);
        Assert.True(window.activeSelf);
        Assert.False(quitButton.GetComponent<Collider2D>().enabled);
        Click(no.gameObject);
        // Choosing no closes the window, disables the handler, requests no quit and re-enables
        // only the quit button's collider.
        Assert.False(window.activeSelf || quit.enabled || alreadyOff.enabled || Host.QuitRequested);
        Assert.True(quitButton.GetComponent<Collider2D>().enabled);
        Click(yes.gameObject); // the dialog is closed: yes does nothing
        Assert.False(Host.QuitRequested);
        Click(quitButton.gameObject);
        // After reopening the dialog, yes requests the quit.
        Click(yes.gameObject);
        Assert.True(Host.QuitRequested);
        AssertNoErrors();
    }
}
