using UnityEngine;

/// <summary>
/// Switches a label between its normal and its highlighted look, two child objects of which one
/// is active.
/// </summary>
public class highlight_switcher : MonoBehaviour
{
    [SerializeField]
    private GameObject normal;
    [SerializeField]
    private GameObject highlighted;

    public void highlight()
    {
        normal.SetActive(false);
        highlighted.SetActive(true);
    }

    public void dehighligt()
    {
        highlighted.SetActive(false);
        normal.SetActive(true);
    }
}
