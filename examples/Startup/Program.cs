// The host's part for the start-up scene: builds it as its scene file would, steps frames until the
// logo episodes are done and prints which logo is shown each time that changes.
using System;
using System.Collections.Generic;
using System.IO;
using Assets.MainMenu.scripts;
using Assets.MainMenu.scripts.StartUpScripts;
using Assets.MainMenu.scripts.StartUpScripts.StartUpLogoEpisodes;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Builds the start-up scene from code and runs it. It makes a tagged camera, four hidden logo
    /// objects, and a processor object that holds four disabled episodes and an episodes_manager.
    /// It then adds the three start-up scripts and steps frames until the last logo episode is
    /// done.
    /// </summary>
    public static void Main()
    {
        // Points Application.dataPath at the src/Assets folder that FindAssets locates, before any
        // scene object is made.
        Application.dataPath = FindAssets();
        Host.Reset();

        var camera = new GameObject("Main Camera", typeof(Camera));
        // Camera.main finds a camera by this tag; the loop below reads this camera's background
        // colour.
        camera.tag = "MainCamera";

        var storeLogo = Logo("StoreLogo");
        var developerLogo = Logo("DeveloperLogo");
        var studioLogo = Logo("StudioLogo");
        var audioWindow = Logo("TurnAudioOnWindow");

        var processor = new GameObject("scene_processor");
        // The processor stays inactive while its episodes and manager are added and their fields
        // set.
        processor.SetActive(false);
        var first = Episode<ActivateWithSelectionStartUpLogoEpisode>(processor);
        Host.SetField(first, "storeSplashLogo", storeLogo);
        Host.SetField(first, "splashDeveloperLogo", developerLogo);
        var delay = Episode<Delay3Logo>(processor);
        Host.SetField(delay, "time", 3f);
        var second = Episode<ActivateSecondLogoEpisode>(processor);
        Host.SetField(second, "splashDeveloperLogo", developerLogo);
        Host.SetField(second, "zaldariaSplashLogo", studioLogo);
        var third = Episode<ActivateThirdLogoEpisode>(processor);
        Host.SetField(third, "zaldariaSplashLogo", studioLogo);
        var manager = processor.AddComponent<episodes_manager>();
        // The list order is the run order. The developer logo is shared by the first and second
        // episodes, and the studio logo by the second and third.
        Host.SetField(manager, "episodes", new List<AbstractEpisode> { first, delay, second, third });

        // Like a scene file: the fields are set before the object wakes.
        var storeInfoObject = new GameObject("DownloadLogoStoreInfoManager");
        storeInfoObject.SetActive(false);
        Host.SetField(storeInfoObject.AddComponent<DownloadLogoStoreInfoManager>(), "scene_processor", processor);
        storeInfoObject.SetActive(true);
        new GameObject("CustomizeLogoStore").AddComponent<CustomizeLogoStoreScript>();
        new GameObject("InitShowTurnOnAudioWindow").AddComponent<InitShowTurnOnAudioWindow>().window = audioWindow;

        string shown = null;
        // Stops once the third episode reports finished and the audio window is active. The
        // 100000-frame cap at 1/60 s is about 1667 s of game time.
        for (int frame = 0; frame < 100000 && !(third.IsEpisodeFinished() && audioWindow.activeSelf); frame++)
        {
            Host.Step(1f / 60f);
            var logo = LogoManager.Instance.CurrentLogo;
            // A null logo is skipped and shown keeps the last name, so each logo prints once per
            // change.
            if (logo != null && logo.name != shown)
            {
                shown = logo.name;
                // The time is right-aligned in six characters with two decimals, for example "
                // 3.02s".
                Console.WriteLine("{0,6:0.00}s  {1}  background {2}", Time.time, shown, camera.GetComponent<Camera>().backgroundColor);
            }
        }
        Console.WriteLine("audio prompt window shown: {0}", audioWindow.activeSelf);
    }

    private static GameObject Logo(string name)
    {
        var logo = new GameObject(name);
        // Starts hidden, so a logo appears only when an episode activates it.
        logo.SetActive(false);
        return logo;
    }

    private static T Episode<T>(GameObject holder) where T : AbstractEpisode
    {
        var episode = holder.AddComponent<T>();
        // Starts disabled so its Update does not run until the episode is started.
        episode.enabled = false;
        return episode;
    }

    private static string FindAssets()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        // Walks up from the executable's folder to the first parent that holds src/Assets. If none
        // is found, it falls back to src/Assets under the current directory.
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "src", "Assets")))
            dir = dir.Parent;
        return Path.Combine(dir != null ? dir.FullName : ".", "src", "Assets");
    }
}
