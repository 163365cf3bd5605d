/*
 * Lets the player skip a scene's instructions by clicking this object's collider. A skip
 * deactivates the listed objects and this object, and forces all episodes to finish. A skip can
 * carry into the next scene through a GamePreferences flag whose key ends with
 * prefsSettingsPostfix. An instance with neverCheckSkipOnStart set writes the flag when clicked.
 * An instance with that option cleared reads the flag on Start and skips at once.
 */
using System.Collections.Generic;
using UnityEngine; //MonoBehaviour

public class skip_instructions : MonoBehaviour {
    private const string PersistentPlayerSettingFlag = "USE_SKIP_BUTTON_ON_NEXT_SCENE";
    [SerializeField] private episodes_manager episodesManager;
    [SerializeField] private List<GameObject> whatToDisable;
    [SerializeField] private bool neverCheckSkipOnStart = true;
    [SerializeField] private string prefsSettingsPostfix = "_gf_p2theme13";

    void Start()
    {
        if (neverCheckSkipOnStart)
        {
            return;
        }

        // The flag is read and then cleared, so one click skips at most one later scene start.
        bool shouldSkip = GamePreferences.GetInt(PersistentPlayerSettingFlag + prefsSettingsPostfix, 0) == 1;
        // Срочно прерываем начатое до записи на диск - чтобы не попасть в цикл,
        // если вдруг игрок убьет приложение прямо сейчас
        GamePreferences.SetInt(PersistentPlayerSettingFlag + prefsSettingsPostfix, 0);
        GamePreferences.Save();
        if (shouldSkip)
        {
            doSkip();
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // Only a mouse release over this object's own collider triggers the skip.
            if (hit == gameObject.collider2D)
            {
                doSkip();

                if (neverCheckSkipOnStart)
                {
                    // Записываем на диск, что нужно включить пропуск в следующей сцене
                    GamePreferences.SetInt(PersistentPlayerSettingFlag + prefsSettingsPostfix, 1);
                    GamePreferences.Save();
                }
            }
        }
    }

    /// <summary>
    /// The episode manager is optional. This object deactivates itself last, which also stops it
    /// from handling further clicks.
    /// </summary>
    private void doSkip()
    {
        foreach (GameObject obj in whatToDisable)
        {
            obj.SetActive(false);
        }
        if (episodesManager)
        {
            episodesManager.ForceToFinishAllEpisodes();
        }
        gameObject.SetActive(false);
    }
}
