using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Pauses and resumes the scene's scripts and animators, limits which colliders take taps, and
/// resets the saved progress.
/// </summary>
public static class GameService
{
    private static List<MonoBehaviour> pausedScripts = new List<MonoBehaviour>();
    private static List<Animator> pausedAnimators = new List<Animator>();
    private static List<Collider2D> disabledColliders = new List<Collider2D>();

    /// <summary>
    /// Disables every enabled script of the scene except the given ones and the INotPausable ones.
    /// </summary>
    public static void PauseScripts(List<MonoBehaviour> except)
    {
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (script.enabled && !except.Contains(script) && !(script is ScriptsPause.INotPausable))
            {
                script.enabled = false;
                pausedScripts.Add(script);
            }
        }
    }

    public static void PauseAnimators()
    {
        foreach (Animator animator in Object.FindObjectsOfType<Animator>())
        {
            if (animator.enabled)
            {
                animator.enabled = false;
                pausedAnimators.Add(animator);
            }
        }
    }

    /// <summary>
    /// Re-enables the scripts and animators paused before (those not destroyed since).
    /// </summary>
    public static void UnpauseGame()
    {
        foreach (MonoBehaviour script in pausedScripts)
        {
            if (script != null)
                script.enabled = true;
        }
        foreach (Animator animator in pausedAnimators)
        {
            if (animator != null)
                animator.enabled = true;
        }
        pausedScripts.Clear();
        pausedAnimators.Clear();
    }

    /// <summary>
    /// Re-enables the colliders disabled by the previous call; then, when colliders are given,
    /// disables every other enabled collider so only those take taps.
    /// </summary>
    public static void RedisableColliders(params Collider2D[] keep)
    {
        foreach (Collider2D collider in disabledColliders)
        {
            if (collider != null)
                collider.enabled = true;
        }
        disabledColliders.Clear();

        if (keep.Length == 0)
            return;

        foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
        {
            if (collider.enabled && !keep.Contains(collider))
            {
                collider.enabled = false;
                disabledColliders.Add(collider);
            }
        }
    }

    /// <summary>
    /// The current player starts over: the map progress is cleared and every tutorial runs again.
    /// </summary>
    public static void ResetProgress()
    {
        string[] progressKeys = new string[] {
            map_episode.PART_SETTING_STRING, map_episode.THEME_SETTING_STRING, map_episode.LAST_PLAYED_THEME,
            map_episode.PLAYING_THEME_FIRST_SCENE, map_episode.WE_CAN_PLAY_PART_TWO_INTRO,
            map_episode.SHOW_PROGRESS_ANIMATION, map_episode.GF_GAME_COMPLETED_SETTING,
        };
        foreach (string key in progressKeys)
        {
            GamePreferences.DeleteKey(key);
        }
        TutorialService.ResetTutorial();
        GamePreferences.Save();
    }
}
