/// <summary>
/// Scenes named in code; a member's name is its scene's name. Saved keys use the numeric values.
/// </summary>
public enum scenes_enum
{
    P1_1,
    P1_1_angles,
    MainMenu,
    Castle,
}
