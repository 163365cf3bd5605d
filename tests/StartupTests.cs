/*
 * Runs the start-up scene to its end and checks which logos appear, in what order, on which camera
 * background and how far apart in time, and that the turn-audio-on window is shown once per run.
 * StoreFolder must come before BuildScene when a test wants store files, because it writes them
 * under Home and points Application.dataPath there. BuildScene builds inactive logos and a chain
 * of disabled episodes, and it stores the window and the third episode in fields. Run reads those
 * fields to know when to stop, so it must follow BuildScene in the same test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.MainMenu.scripts;
using Assets.MainMenu.scripts.StartUpScripts;
using Assets.MainMenu.scripts.StartUpScripts.StartUpLogoEpisodes;
using UnityEngine;
using Xunit;

public class StartupTests : SceneTest
{
    // A valid 2x1 PNG.
    private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR4nGP4z8AARAAI/gH/xp559wAAAABJRU5ErkJggg==");
    /// <summary>
    /// The background every test expects whenever the store colour is missing or rejected.
    /// </summary>
    private static readonly Color White = new Color(1, 1, 1, 1);

    private GameObject window;
    private ActivateThirdLogoEpisode third;

    // a temporary Assets folder with StoreLogo/BackgroundColor.txt and/or logoStore.png
    private void StoreFolder(string colourLine, bool png)
    {
        string dir = Path.Combine(Home, "Assets", "StoreLogo");
        Directory.CreateDirectory(dir);
        // A null colour line writes no text file at all, while an empty string still writes a file
        // whose first line is empty; a zero line always follows as the second line.
        if (colourLine != null) File.WriteAllText(Path.Combine(dir, "BackgroundColor.txt"), colourLine + "\n0,0,0,0\n");
        if (png) File.WriteAllBytes(Path.Combine(dir, "logoStore.png"), Png);
        // Points the scene at the temporary folder, so the store files are read from there.
        Application.dataPath = Path.Combine(Home, "Assets");
    }

    private static GameObject Logo(string name)
    {
        var logo = new GameObject(name);
        // Logos start inactive, so Run records only the logos that the scene itself turns on.
        logo.SetActive(false);
        return logo;
    }

    private static T Episode<T>(GameObject holder, params object[] fields) where T : AbstractEpisode
    {
        var episode = Add<T>(holder, fields);
        episode.enabled = false;
        return episode;
    }

    // the start-up scene as examples/Startup builds it
    private List<GameObject> BuildScene(bool storeFlag = false)
    {
        var store = Logo("StoreLogo");
        var developer = Logo("DeveloperLogo");
        var studio = Logo("StudioLogo");
        window = Logo("TurnAudioOnWindow");
        var processor = new GameObject("scene_processor");
        processor.SetActive(false);
        var first = Episode<ActivateWithSelectionStartUpLogoEpisode>(processor, "storeSplashLogo", store, "splashDeveloperLogo", developer,
            "ShouldShowLogoPublisherStore", storeFlag);
        var delay = Episode<Delay3Logo>(processor, "time", 3f);
        var second = Episode<ActivateSecondLogoEpisode>(processor, "splashDeveloperLogo", developer, "zaldariaSplashLogo", studio);
        third = Episode<ActivateThirdLogoEpisode>(processor, "zaldariaSplashLogo", studio);
        Add<episodes_manager>(processor, "episodes", new List<AbstractEpisode> { first, delay, second, third });
        Add<DownloadLogoStoreInfoManager>(new GameObject("DownloadLogoStoreInfoManager"), "scene_processor", processor);
        Add<CustomizeLogoStoreScript>(new GameObject("CustomizeLogoStore"));
        Add<InitShowTurnOnAudioWindow>(new GameObject("InitShowTurnOnAudioWindow"), "window", window);
        // The window is left out of this list, so Run does not record it as a logo; Run checks it
        // through the field instead.
        return new List<GameObject> { store, developer, studio };
    }

    // steps the scene to its end: each logo shown, with the camera's background and the time it came
    private List<(string logo, Color background, float time)> Run(List<GameObject> logos)
    {
        var shown = new List<(string, Color, float)>();
        Assert.True(Host.RunUntil(() =>
        {
            var active = logos.FindAll(l => l.activeSelf);
            Assert.True(active.Count <= 1, "two logos at once");
            // A logo is recorded only when it differs from the last one recorded, so a logo that
            // stays on for many steps gives a single entry with the time it first appeared.
            if (active.Count == 1 && (shown.Count == 0 || shown[shown.Count - 1].Item1 != active[0].name))
                shown.Add((active[0].name, MainCamera.backgroundColor, Time.time));
            return third.IsEpisodeFinished() && window.activeSelf;
        }, 2000));
        // Lets the scene run on past its end, so errors raised after the last logo still reach
        // AssertNoErrors.
        Host.Steps(30);
        AssertNoErrors();
        return shown;
    }

    [Fact]
    public void StoreLogoOnItsColourThenDeveloperThenStudioAndAudioPrompt()
    {
        StoreFolder("0,128,255,255", true);
        var shown = Run(BuildScene());

        Assert.Equal(new[] { "StoreLogo", "DeveloperLogo", "StudioLogo" }, shown.ConvertAll(s => s.logo));
        // Color32 channels are divided by 255, so 128 becomes about 0.502 and 255 becomes 1.
        Assert.Equal((Color)new Color32(0, 128, 255, 255), shown[0].background);
        Assert.All(shown.Skip(1), s => Assert.Equal(White, s.background));
        // The range allows a little slack around the 3 s gap because time advances in whole steps.
        Assert.InRange(shown[1].time - shown[0].time, 2.95f, 3.2f); // Delay3Logo holds the store logo 3 s
        // A width of 2 matches the 2x1 PNG, which shows the file was loaded.
        Assert.Equal(2, LogoManager.Instance.LogoStore.width);
        Assert.True(window.activeSelf);
    }

    [Theory]
    [InlineData(null, false)]          // no store files
    [InlineData("", true)]             // empty colour line
    [InlineData("255,0,0", true)]      // not four parts
    [InlineData("255,0,300,255", true)]// part out of 0..255
    [InlineData("255,x,0,255", true)]  // part not a number
    public void WithoutStoreFilesOrWithBadColourTheBackgroundIsWhite(string colourLine, bool png)
    {
        // For the (null, false) case no folder is written at all.
        if (colourLine != null || png) StoreFolder(colourLine, png);
        var shown = Run(BuildScene());

        var expected = new List<string> { "DeveloperLogo", "StudioLogo" };
        // A PNG alone puts the store logo first, even when the colour line is rejected.
        if (png) expected.Insert(0, "StoreLogo");
        Assert.Equal(expected, shown.ConvertAll(s => s.logo));
        Assert.All(shown, s => Assert.Equal(White, s.background));
        // Here shown[0] is the developer logo, because the store logo is absent.
        if (!png) Assert.InRange(shown[1].time - shown[0].time, 0f, 0.5f); // no 3 s wait without the store logo
    }

    [Fact]
    public void StoreLogoFlagSetInTheSceneShowsTheStoreLogoFirst()
    {
        // No store files are written, so only the scene flag makes the store logo appear.
        var shown = Run(BuildScene(storeFlag: true));
        Assert.Equal(new[] { "StoreLogo", "DeveloperLogo", "StudioLogo" }, shown.ConvertAll(s => s.logo));
        Assert.InRange(shown[1].time - shown[0].time, 2.95f, 3.2f);
    }

    [Fact]
    public void AudioPromptIsShownOnlyOncePerRun()
    {
        // A full run shows the window once. The window is then hidden, MainMenu is loaded and a
        // fresh prompt component is given a new window, which must stay inactive after the scene
        // change.
        Run(BuildScene());
        window.SetActive(false);
        Application.LoadLevel("MainMenu"); // the menu scene has its own InitShowTurnOnAudioWindow
        Host.Step();
        var again = Logo("TurnAudioOnWindow");
        Add<InitShowTurnOnAudioWindow>(new GameObject("InitShowTurnOnAudioWindow"), "window", again);
        Host.Steps(10);
        Assert.False(again.activeSelf);
        AssertNoErrors();
    }
}
