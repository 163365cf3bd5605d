/*
 * Writes messages to the Unity console and, because the static constructor turns file output on,
 * also appends them to a timestamped text file under the persistent data path.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

public static class Logger
{
	/// <summary>
	/// Multiplier that converts byte counts to megabytes.
	/// </summary>
	private const float MB = 1.0f/1024/1024;
	private static bool writeToFile;
	private static string filePath;

	static Logger()
	{
		writeToFile = true;

		if (writeToFile)
		{
			// hh is a 12-hour field, so tt adds the AM/PM marker to tell morning runs from evening
			// runs.
			var timestamp = string.Format ("log-{0:yyyy-MM-dd_hh-mm-ss-tt}.txt", DateTime.Now);
			filePath = Application.persistentDataPath + "/" + timestamp;
		}
	}

	public static void Log(string message)
	{		
		UnityEngine.Debug.Log (message);
		if (writeToFile)
			File.AppendAllText (filePath, message + "\n");
	}

	public static void LogProfilerInfo(string header, Stopwatch stopwatch = null)
	{
		Log (header);
		Log ("heap size: " + Profiler.usedHeapSize * MB);
		Log ("allocated memory: " + Profiler.GetTotalAllocatedMemory () * MB);
		Log ("mono heap size: " + Profiler.GetMonoHeapSize () * MB);
		Log ("mono used size: " + Profiler.GetMonoUsedSize () * MB);
		Log ("total reserved memory: " + Profiler.GetTotalReservedMemory () * MB);
		Log ("total unused reserved memory: " + Profiler.GetTotalUnusedReservedMemory () * MB);
		if (stopwatch != null)
			Log ("time: " + stopwatch.ElapsedMilliseconds);
		// An empty line separates one report from the next.
		Log (string.Empty);
	}
}
