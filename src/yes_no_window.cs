using System;
using UnityEngine;

/// <summary>
/// Root of the yes/no window prefab: one window at a time waits for its yes or no button, calls
/// that handler and goes away.
/// </summary>
public class yes_no_window : MonoBehaviour
{
    [SerializeField] private button yesButton;
    [SerializeField] private button noButton;
    [SerializeField] private string questionSound;

    private static yes_no_window current;

    private EventHandler onYes;
    private EventHandler onNo;

    // ---

    public static void create(GameObject prefab, EventHandler yes, EventHandler no, visual_manager visualManager, bool askByVoice)
    {
        GameObject window = Instantiate(prefab) as GameObject;
        current = window.GetComponent<yes_no_window>();
        current.onYes = yes;
        current.onNo = no;
        current.yesButton.ButtonPressed += current.HandleYes;
        current.noButton.ButtonPressed += current.HandleNo;

        if (askByVoice)
        {
            visualManager.play(current.questionSound);
        }
    }

    public static bool instantiated()
    {
        return current != null;
    }

    // ---

    private void HandleYes(object sender, EventArgs e)
    {
        this.Close(this.onYes, sender, e);
    }

    private void HandleNo(object sender, EventArgs e)
    {
        this.Close(this.onNo, sender, e);
    }

    private void Close(EventHandler handler, object sender, EventArgs e)
    {
        this.yesButton.ButtonPressed -= this.HandleYes;
        this.noButton.ButtonPressed -= this.HandleNo;
        current = null;
        Destroy(this.gameObject);
        handler(sender, e);
    }
}
