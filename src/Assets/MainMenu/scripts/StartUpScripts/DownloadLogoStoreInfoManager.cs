/*
 * Loads store-logo branding from the StoreLogo folder under Application.dataPath into LogoManager,
 * then enables scene_processor. Awake reads the background color synchronously, then a coroutine
 * loads logoStore.png. Only a successful load sets the texture and the show flag, and
 * scene_processor is enabled either way.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts
{
    public class DownloadLogoStoreInfoManager : MonoBehaviour
    {
        [SerializeField] 
        private GameObject scene_processor;

        private void Awake()
        {
            ReadBackgroundColorFromFile();
            StartCoroutine(GetLogoStoreTexture());
        }

        private void SetDefaultColor()
        {
            LogoManager.Instance.BackgroundLogoStore = new Color(1, 1, 1, 1);
        }

        /// <summary>
        /// A missing file, an empty first line, a part count other than four or any part that is
        /// not a byte all fall back to opaque white.
        /// </summary>
        private void ReadBackgroundColorFromFile()
        {
            string path = Application.dataPath + "/StoreLogo/BackgroundColor.txt";

            if (!File.Exists(path))
            {
                SetDefaultColor();
                return;
            }

            using (StreamReader sr = new StreamReader(path))
            {
                string rgb = sr.ReadLine();

                if (string.IsNullOrEmpty(rgb))
                {
                    SetDefaultColor();
                    return;
                }

                // Only the first line is used; "255,128,0,255" splits into four parts and becomes
                // Color32(255,128,0,255), while "256" in any part fails.
                string[] rgbBytes = rgb.Split(new char[]{','});
                if(rgbBytes.Length != 4)
                    SetDefaultColor();
                else
                    SetLogoBackgroundColor(rgbBytes);
            }
        }

        private IEnumerator GetLogoStoreTexture()
        {
            string urlDirectory = "file://" + Application.dataPath + "/StoreLogo/logoStore.png";

            WWW www = new WWW(urlDirectory);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                LogoManager.Instance.ShouldShowLogoPublisherStore = true;
                LogoManager.Instance.LogoStore = www.texture;
            }

            // Enabling the scene only after the load settles lets whatever it contains read a
            // final ShouldShowLogoPublisherStore and LogoStore.
            ActivateScene();
        }

        private void SetLogoBackgroundColor(string[] rgbBytes)
        {
            byte red;
            // red needs no initial value because the first TryParse always runs; the later ones
            // may be skipped by the short-circuit && and so must be assigned.
            byte green = 0;
            byte blue = 0;
            byte alpha = 0;

            bool canConvertTorBytesToByte = byte.TryParse(rgbBytes[0], out red) && byte.TryParse(rgbBytes[1], out green) &&
                                            byte.TryParse(rgbBytes[2], out blue) && byte.TryParse(rgbBytes[3], out alpha);

            if(canConvertTorBytesToByte)
                LogoManager.Instance.BackgroundLogoStore = new Color32(red, green, blue, alpha);
            else
                SetDefaultColor();
        }

        private void ActivateScene()
        {
            scene_processor.SetActive(true);
        }
    }
}
