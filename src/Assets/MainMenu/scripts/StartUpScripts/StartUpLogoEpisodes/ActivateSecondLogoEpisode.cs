/*
 * Second start-up episode: hides the first logo recorded in LogoManager and shows the next one,
 * chosen by whether a store logo was loaded.
 */
using System;
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts.StartUpLogoEpisodes
{
    public class ActivateSecondLogoEpisode : AbstractEpisode
    {
        [SerializeField]
        private GameObject splashDeveloperLogo;

        [SerializeField] 
        private GameObject zaldariaSplashLogo;
        
        private void Start()
        {
            // The first episode must have recorded its logo in CurrentLogo; without it this
            // throws.
            if(LogoManager.Instance.CurrentLogo == null)
                throw new ArgumentException();

            LogoManager.Instance.CurrentLogo.SetActive(false);

            if (LogoManager.Instance.ShouldShowLogoPublisherStore)
            {
                // The camera may still carry the store background color, so it goes back to opaque
                // white before the developer logo appears.
                ResetbackgroundOfCamera();
                splashDeveloperLogo.SetActive(true);
                LogoManager.Instance.CurrentLogo = splashDeveloperLogo;
            }
            else
            {
                // Without a store logo, the developer logo was shown first, so this goes straight
                // to zaldariaSplashLogo.
                zaldariaSplashLogo.SetActive(true);
                LogoManager.Instance.CurrentLogo = zaldariaSplashLogo;
            }
            FinishEpisode();
        }

        private void ResetbackgroundOfCamera()
        {
            Camera cam = Camera.main;
            if(cam != null)
                cam.backgroundColor = new Color(1, 1 , 1 , 1);
        }
    }
}
