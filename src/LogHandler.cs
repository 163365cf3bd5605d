/*
 * Keeps one LogHandler that survives scene loads and appends every Unity log message, plus its
 * stack trace when that is not empty, to a timestamped text file. Later duplicates destroy their
 * own GameObject.
 */
using System;
using System.IO;
using UnityEngine;

public class LogHandler : MonoBehaviour {
	private string filePath;
	static LogHandler instance = null;

	void Awake() {
		if(instance == null) {
			DontDestroyOnLoad(gameObject);
			instance = this;

			// hh with tt gives the time in 12-hour form followed by an AM/PM marker.
			string logName = string.Format("log-{0:yyyy-MM-dd_hh-mm-ss-tt}.txt", DateTime.Now);
			filePath = Application.persistentDataPath + "/" + logName;
			Application.RegisterLogCallback(HandleLog);
		} else {
			Destroy(gameObject);
		}
	}

	void HandleLog(string logString, string stackTrace, LogType type) {
		File.AppendAllText(filePath, logString + "\n");

		if(stackTrace != string.Empty) {
			File.AppendAllText(filePath, stackTrace + "\n");
		}
	}
}
