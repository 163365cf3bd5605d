using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unified interface for loading Unity scenes.
/// </summary>
public class SceneLoader : MonoBehaviour
{

/// <summary>
/// Loads the scene with provided name.
/// </summary>
/// <param name="scene">Scene.</param>
public static void LoadScene(string scene)
{
	Logger.LogProfilerInfo( "-- before loading scene " + scene );
	Application.LoadLevel( scene );
}

private static string bundlePath = "http://bundles.example/res/chess_bundles/test/";

private static int version = 1;

/// <summary>
/// Converts the name of the scene to bundle URL, built from the device name and quality setting.
/// </summary>
/// <returns>The scene name to bundle URL.</returns>
/// <param name="scene">Scene.</param>
private static string convertSceneNameToBundleUrl(string scene)
{
	// get device name
	string deviceName = "StandaloneWindows";
	
	// get quality setting
	int qualitySetting = 4096;
	
	string bundleExtension = "."+deviceName + "." + qualitySetting + ".unity3d";
	
	// For scene "menu" this gives bundlePath followed by
	// "StandaloneWindows/menu.StandaloneWindows.4096.unity3d"; device name appears both as folder
	// and in the extension.
	string bundleUrl = bundlePath + deviceName + "/"+ scene + bundleExtension;
	
	return bundleUrl;
}

void OnGUI()
{
	if( GUI.Button( new Rect(0, 0, 200, 100), "clear cache") )
	{
		Caching.CleanCache();
		
	}
	
	if( GUI.Button( new Rect(200, 0, 200, 100), "start") )
	{
		// Each press starts another independent run.
		StartCoroutine( DownloadAndStart() );
	}
	
}


IEnumerator DownloadAndStart()
{
	string[] scenes = new string[]{ "GF_p2theme1a" };
	
	Debug.Log("started loading");
	
	Logger.LogProfilerInfo( "-- starting all bundles downloading" );
	
	Benchmark bench = new Benchmark();
	bench.Start();

	// Each scene yields to a coroutine started by name, so the benchmark spans one such wait per
	// entry.
	foreach (string scene in scenes)
	{
		yield return StartCoroutine("WaitForEndOfFrame");
	}
		
	bench.StopAndLogProfilerInfo( "-- all bundles downloaded" ); 
	
	// Loads a fixed scene name, not one from the scenes array.
	LoadScene("gf_p2_theme1a_cut1");	
}


}
