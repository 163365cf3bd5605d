/*
 * Unity coroutines that move objects, make them blink, and wait for a sound, comics, a reward, an
 * episode, an enable state or a button press. Extension methods start two of these coroutines on a
 * MonoBehaviour. Each waiting coroutine yields null once per frame until its condition holds, so
 * the caller resumes on the frame after that.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CoroutinesExtension {
    internal static class CoroutinesExtension {
        /// <summary>
        /// The coroutine runs on script, so Unity stops it if that object is deactivated or
        /// destroyed.
        /// </summary>
        public static Coroutine PlaySound(this MonoBehaviour script, string sound, visual_manager visualManager) {
            return script.StartCoroutine(Coroutines.PlaySound(sound, visualManager));
        }

        public static Coroutine Move(this MonoBehaviour script, Vector3 to, float duration) {
            return script.StartCoroutine(Coroutines.Move(script.gameObject, to, duration));
        }
    }
}

public class Coroutines {
    public static IEnumerator Move(GameObject target, Vector3 to, float duration) {
        Vector3 from = target.transform.position;
        float elapsedTime = 0;

        // Progress is elapsedTime / duration: with duration 2 and 0.5 s elapsed, the object is a
        // quarter of the way there. After the loop, the last assignment puts it exactly on the
        // target.
        while (elapsedTime <= duration) {
            target.transform.position = Vector3.Lerp(from, to, elapsedTime / duration);
            elapsedTime += Time.deltaTime ;

            yield return null;
        }

        target.transform.position = to;
    }

    public static IEnumerator Flicker(IEnumerable<GameObject> targets, int count = 3, float delay = 0.4f) {
        // Each pass toggles every non-null target, so count * 2 toggles leave them as they
        // started. The defaults give 6 toggles over 2.4 s.
        for (int i = 0; i < count * 2; ++i) {
            foreach( GameObject target in targets) {
                if (target != null) {
                    target.SetActive(!target.activeSelf);
                }
            }

            yield return new WaitForSeconds(delay);
        }
    }

    public static IEnumerator Flicker(GameObject target, int count = 3, float delay = 0.4f) {
        return Flicker(new GameObject[]{target}, count, delay);
    }

    public static IEnumerator Reward(reward_enum reward) {
        var rewardSystem = rewards_system.GetInstance();
        if (rewardSystem == null) {
            // With no reward system, the coroutine yields false once and ends without giving a
            // reward.
            yield return false;
            yield break;
        }

        rewardSystem.Reward(reward);
        while (rewardSystem.IsPlayerRewardingNow()) {
            yield return null;
        }
    }

    public static IEnumerator PlayComics(GameObject comicsPrefab, visual_manager visualManager) {
        var comicsPlayer = new comics_player(comicsPrefab, visualManager);
        comicsPlayer.play();
        while(!comicsPlayer.finished()) { 
            yield return null;
        }
    }

    public static IEnumerator PlaySound(string sound, visual_manager visualManager) {
        visualManager.play(sound);
        while (visualManager.isPlaying()) { 
            yield return null;
        }
    }

    public static IEnumerator ProcessEpisode(AbstractEpisode episode) {
        episode.enabled = true;
        while (!episode.IsEpisodeFinished()) {
            yield return null;
        }
    }

    public static IEnumerator WaitEnableCondition(Behaviour script, bool condition = false) {
        while (script.enabled != condition) {
            yield return null;
        }
    }

    public static IEnumerator WaitButtonPressed(button button) {
        bool pressed = false;
        System.EventHandler menuButtonHandler = null;
        // The handler removes itself on the first press, so it runs at most once.
        menuButtonHandler = (sender, e) => {
            pressed = true;
            button.ButtonPressed -= menuButtonHandler;
        };
        button.ButtonPressed += menuButtonHandler;

        while (!pressed) {
            yield return null;
        }
    }
}
