/*
 * Shows the turn-on-audio window through the persistent ShowMessageNeedTurnOnAudio instance, then
 * destroys this object if a root object named TurnAudioOnWindowManager exists.
 */
using Assets.MainMenu.scripts.StartUpScripts;
using UnityEngine;

namespace Assets.MainMenu.scripts
{
    public class InitShowTurnOnAudioWindow : MonoBehaviour
    {
        public GameObject window;
        private void Start()
        {
            ShowMessageNeedTurnOnAudio.Instance.Init(window);
            GameObject target = GameObject.Find("/TurnAudioOnWindowManager");
            if(target != null)
                Destroy(gameObject);
        }
    }
}
