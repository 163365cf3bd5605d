/*
 * Holds the shared start-up logo state: which logo is showing, whether a store logo was loaded,
 * and its texture and background color.
 */
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts
{
    public class LogoManager : MonoBehaviour
    {
        private static LogoManager instance;

        public GameObject CurrentLogo;

        public bool ShouldShowLogoPublisherStore;
        public Texture LogoStore;
        public Color32 BackgroundLogoStore;

        private LogoManager() {}

        public static LogoManager Instance
        {
            get
            {
                // Created on first access as a new LogoManagerContainer object.
                return instance ?? (instance = new GameObject("LogoManagerContainer").AddComponent<LogoManager>());
            }
        }
    }
}
