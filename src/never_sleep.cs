/*
 * Keeps the screen from sleeping and stops the app running in background.
 */
using UnityEngine;

public class never_sleep : MonoBehaviour {
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = false;
    }
}
