/*
 * While enabled, runs the episodes a subclass builds inside a consecutive_episodes_group added to
 * this object, and switches itself off on a left click or when the group finishes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Абстрактный класс – действия метки игрока при попадании не на саму метку
/// </summary>
public abstract class abstract_activity_fail : MonoBehaviour
{
    protected consecutive_episodes_group episodeGroup;
    
    protected abstract List<AbstractEpisode> createAbstractEpisodes();

    protected void Start()
    {
    }

    protected void Update()
    {
        if(Input.GetMouseButtonDown(0) || episodeGroup.IsEpisodeFinished())
            this.enabled = false;
    }
    
    protected void OnEnable()
    {
        episodeGroup = gameObject.AddComponent<consecutive_episodes_group>();
        episodeGroup.episodes = createAbstractEpisodes().ToArray();
        foreach (var e in episodeGroup.episodes)
        {
            // Every created episode starts disabled.
            e.enabled = false;
        }
    }

    protected void OnDisable()
    {
        // Disabling destroys the group, so each enable builds a fresh group and a fresh episode
        // list.
        Destroy(episodeGroup);
    }
} 
