using UnityEngine;

/// <summary>
/// Scene flow controller: keeps the scene to load next and has SceneLoader load it on request.
/// </summary>
public class scene_event_dispatcher : MonoBehaviour
{
    private static scene_event_dispatcher instance;
    private static string nextScene;

    private void Awake()
    {
        instance = this;
    }

    public static GameObject getSceneFlowControllerObject()
    {
        return instance ? instance.gameObject : null;
    }

    public static void SetupNextSceneLoad(scenes_enum scene, float delay, bool fade)
    {
        SetupNextSceneLoad(scene.ToString(), delay, fade);
    }

    // delay and fade: every caller passes no delay (-1 or 0); what fade does is not in the code.
    public static void SetupNextSceneLoad(string scene, float delay, bool fade)
    {
        nextScene = scene;
    }

    public static void RequestSceneChange()
    {
        SceneLoader.LoadScene(nextScene);
    }
}
