/*
 * Episode that keeps the current logo on screen for time seconds, or finishes at once when no
 * store logo was loaded.
 */
using System;
using UnityEngine;

namespace Assets.MainMenu.scripts.StartUpScripts
{
    public class Delay3Logo : AbstractEpisode
    {
        [SerializeField] 
        private float time;

        private float elapsedTime;

        private void Start()
        {
            ValidateInputParametersToThisScript();

            if (!LogoManager.Instance.ShouldShowLogoPublisherStore)
                FinishEpisode();
        }

        private void Update()
        {
            elapsedTime += Time.deltaTime;

            // Finishes once the summed frame times reach time.
            if (elapsedTime >= time)
                FinishEpisode();
        }

        private void ValidateInputParametersToThisScript()
        {
            // Throws unless time is positive, before anything else runs.
            if (time <= 0)
                throw new Exception("Время проигрывания эпизода time должно быть больше нуля!");
        }
    }
}
