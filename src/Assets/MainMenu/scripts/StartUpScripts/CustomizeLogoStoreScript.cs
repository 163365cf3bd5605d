/*
 * Paints the main camera with the stored store background color and draws the store logo centered
 * on every GUI pass.
 */
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts
{
    public class CustomizeLogoStoreScript : MonoBehaviour
    {
        private void Start()
        {
            Camera cam = Camera.main;

            if(cam != null)
                cam.backgroundColor = LogoManager.Instance.BackgroundLogoStore;
        }

        void OnGUI()
        {
            const double widthRatio = 0.5d;
            const double heightRatio = 0.5d;

            // The box is half the screen in each dimension and centered; on 1920x1080 it spans x
            // 480, y 270, 960 by 540, with the texture scaled to fit.
            GUI.DrawTexture(new Rect
            {
                x = (float) (Screen.width * (1 - widthRatio) / 2),
                y = (float) (Screen.height * (1 - heightRatio) / 2),
                width = (float)(Screen.width * widthRatio),
                height = (float)(Screen.height * heightRatio)
            }, 
            LogoManager.Instance.LogoStore, ScaleMode.ScaleToFit);
        }
    }
}
