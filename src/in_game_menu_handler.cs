using UnityEngine;

/// <summary>
/// In-game menu of the scene flow controller object.
/// </summary>
public class in_game_menu_handler : MonoBehaviour
{
    public GameObject menuButton;
}
