/*
 * Keeps one persistent component that shows the turn-on-audio window at the end of a frame and
 * remembers that it did.
 */
using System.Collections;
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts
{
    public class ShowMessageNeedTurnOnAudio : MonoBehaviour 
    {
        private bool showed;
        public static ShowMessageNeedTurnOnAudio _instance;

        public static ShowMessageNeedTurnOnAudio Instance
        {
            get
            {
                if (_instance == null)
                {
                    // An instance already in the scene is reused; only if none exists is a new
                    // object made and kept across scene loads.
                    _instance = FindObjectOfType<ShowMessageNeedTurnOnAudio>();

                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject("Singl_ShowAudioOnWindowManager");

                        _instance = singleton.AddComponent<ShowMessageNeedTurnOnAudio>();
                        DontDestroyOnLoad(singleton);
                    }
                }

                return _instance;
            }
        }

        public void Init(GameObject window)
        {
            // Once the window has been shown, showed stops later Init calls from starting the
            // coroutine again.
            if (!showed && gameObject != null)
                StartCoroutine(WaitInitializatCameraForFade(window));
        }

        public IEnumerator WaitInitializatCameraForFade(GameObject window)
        {
            // Activation waits until the end of the current frame.
            yield return new WaitForEndOfFrame();
            showed = true;
            window.SetActive(true);
        }
    }
}
