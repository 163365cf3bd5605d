using System;
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts.StartUpLogoEpisodes
{
    public class ActivateThirdLogoEpisode : AbstractEpisode
    {
        [SerializeField] 
        private GameObject zaldariaSplashLogo;
        private void Start()
        {
            if (LogoManager.Instance.CurrentLogo == null)
                throw new ArgumentException();

            // Only the store path has a third logo. Otherwise zaldariaSplashLogo is already
            // showing and this just finishes.
            if (LogoManager.Instance.ShouldShowLogoPublisherStore)
            {
                LogoManager.Instance.CurrentLogo.SetActive(false);
                zaldariaSplashLogo.SetActive(true);
                LogoManager.Instance.CurrentLogo = zaldariaSplashLogo;
            }

            FinishEpisode();
        }
    }
}
