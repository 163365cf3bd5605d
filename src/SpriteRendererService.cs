using UnityEngine;

/// <summary>
/// Tinting of sprites drawn with the standard sprite shader.
/// </summary>
public class SpriteRendererService
{
    /// <summary>
    /// The standard shader multiplies the sprite by its colour, so a grey of the given level sets
    /// the brightness: 1 is the sprite as drawn, 0.7 is 70% of it. Alpha is kept.
    /// </summary>
    public static void changeBrightnessOfStandardSprite(SpriteRenderer renderer, float percentOfBrightness)
    {
        renderer.color = new Color(percentOfBrightness, percentOfBrightness, percentOfBrightness, renderer.color.a);
    }
}
