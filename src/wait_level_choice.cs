/*
 * Waits for the player to click one of three level objects. The click assigns that level's
 * decision maker to the soccer game and that level's reward name to the reward episode, and shows
 * the level's chosen marker. The episode finishes blinkDelay seconds later. Once a choice is made,
 * Update only counts time, so later clicks are ignored.
 */
using UnityEngine; //MonoBehaviour

public class wait_level_choice : AbstractEpisode
{
    [SerializeField]
    private GameObject level1Object;
    [SerializeField]
    private GameObject level2Object;
    [SerializeField]
    private GameObject level3Object;
    [SerializeField]
    private GameObject chosen1Level;
    [SerializeField]
    private GameObject chosen2Level;
    [SerializeField]
    private GameObject chosen3Level;
    [SerializeField]
    private pawn_soccer_chessgame targetComponentToSetEngine;
    [SerializeField]
    private ChessMoveDecisionMaker level1Engine;
    [SerializeField]
    private ChessMoveDecisionMaker level2Engine;
    [SerializeField]
    private ChessMoveDecisionMaker level3Engine;
    [SerializeField]
    private reward_episode rewardEpisode;

    /// <summary>
    /// lightChoice switches Update from handling clicks to counting down the delay. timeLight adds
    /// up frame time from the moment of the click.
    /// </summary>
    bool lightChoice = false;
    float timeLight = 0;
    [SerializeField]
    private float blinkDelay = 1.0f;

    void Update()
    {
        if (lightChoice)
        {
            timeLight += Time.deltaTime;
            // The comparison is strict, so with blinkDelay 1 the episode ends on the first frame
            // after more than one second has passed.
            if (timeLight > blinkDelay)
            {
                FinishEpisode();
            }
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D hit = Physics2D.OverlapPoint(mousePos);
            // Clicks on empty space are ignored, but a click on any collider requires the reward
            // episode to be assigned.
            if (hit == null)
            {
                return;
            }
            if (rewardEpisode == null)
            {
                throw new UnityException(
                    "Отсутствует ссылка на скрипт эпизода с награждением игрока!");
            }
            // Each level object is compared in turn. A click on any other collider changes nothing
            // and leaves Update waiting.
            if (hit.gameObject == level1Object)
            {
                targetComponentToSetEngine.decisionMakerScript = level1Engine;
                rewardEpisode.nameOfGameThatWasWon = reward_enum.Game_52_5_EASY;
                chosen1Level.SetActive(true);
                lightChoice = true;
            }
            if (hit.gameObject == level2Object)
            {
                targetComponentToSetEngine.decisionMakerScript = level2Engine;
                rewardEpisode.nameOfGameThatWasWon = reward_enum.Game_52_5_MEDIUM;
                chosen2Level.SetActive(true);
                lightChoice = true;
            }
            if (hit.gameObject == level3Object)
            {
                targetComponentToSetEngine.decisionMakerScript = level3Engine;
                rewardEpisode.nameOfGameThatWasWon = reward_enum.Game_52_5_HARD;
                chosen3Level.SetActive(true);
                lightChoice = true;
            }
        }
    }
}
