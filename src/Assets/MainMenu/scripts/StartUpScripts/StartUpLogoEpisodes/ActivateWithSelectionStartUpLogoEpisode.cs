using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts.StartUpLogoEpisodes
{
    public class ActivateWithSelectionStartUpLogoEpisode : AbstractEpisode
    {
        [SerializeField] 
        private GameObject storeSplashLogo;

        [SerializeField]
        private GameObject splashDeveloperLogo;

        public bool ShouldShowLogoPublisherStore;

        private void Start()
        {
            // The shared flag picks the first logo; the episode's own flag, set in the scene, turns it
            // on too. CurrentLogo records it so the next episode can hide it.
            LogoManager.Instance.ShouldShowLogoPublisherStore |= ShouldShowLogoPublisherStore;
            if (LogoManager.Instance.ShouldShowLogoPublisherStore)
            {
                storeSplashLogo.SetActive(true);
                LogoManager.Instance.CurrentLogo = storeSplashLogo;
            }
            else
            {
                splashDeveloperLogo.SetActive(true);
                LogoManager.Instance.CurrentLogo = splashDeveloperLogo;    
            }

            FinishEpisode();
        }
    }
}
