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
            // The shared flag picks the first logo. CurrentLogo records it so the next episode can
            // hide it.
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
