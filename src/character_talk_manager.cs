/*
 * Plays a talking animation while the visual manager plays one of the listed ids. Each frame,
 * Update starts talking when the currently playing id is in idsToTalk and stores that id in
 * lastId, then stops once that id no longer plays. Type chooses whether talking toggles the
 * Animator's enabled flag or sets the bool parameter named boolName.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class character_talk_manager : MonoBehaviour
{
    public enum Type
    {
        EnableAnimator,SetBool
    }

    [SerializeField]
    private visual_manager visualManager;

    [SerializeField]
    private Animator talkingAnimator;

    [SerializeField]
    private List<string> idsToTalk;

    [SerializeField]
    private Type type;

    [SerializeField]
    private string boolName="talk";

    private string lastId;

    private bool talking = false;

    public void setVisualManager(visual_manager manager)
    {
        visualManager = manager;
    }

    void Start()
    {
        // In EnableAnimator mode the animator stays off until a listed id plays.
        if (type == Type.EnableAnimator)
        {
            talkingAnimator.enabled = false;
        }
    }

    void Update()
    {
        if (!talking && idsToTalk.Any(id=>id==visualManager.currentPlayingId()))
        {
            switch (type)
            {
                case Type.EnableAnimator:
                    talkingAnimator.enabled = true;
                    break;
                case Type.SetBool:
                    talkingAnimator.SetBool(boolName,true);
                    break;    
            }
            // The id that began the talk is kept so the stop check follows that clip even if
            // currentPlayingId changes.
            lastId = visualManager.currentPlayingId();
            talking = true;
        }

        if (talking && !visualManager.isPlaying(lastId))
        {
            switch (type)
            {
                case Type.EnableAnimator:
                    talkingAnimator.enabled = false;
                    break;
                case Type.SetBool:
                    talkingAnimator.SetBool(boolName, false);
                    break;

            }
            talking = false;
        }
    }
}
