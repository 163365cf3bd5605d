using UnityEngine;

public class HighlightingOfSprite : MonoBehaviour {
	// Use this for initialization
	private void Start ()
	{
		modifyTexture();
	}

	public Texture2D copyTexture(Texture2D copiedTexture)
	{
		// The copy is the full texture's size, so the sprite's rect still fits it.
		Texture2D texture_ = new Texture2D(
			copiedTexture.width, // 'width_' in pixels
			copiedTexture.height // 'height_' in pixels
		);

		texture_.filterMode = FilterMode.Point;
		texture_.wrapMode = TextureWrapMode.Clamp;


		// GetPixels throws unless the source texture is marked readable.
		Color[] colors = copiedTexture.GetPixels(0, 0, copiedTexture.width, copiedTexture.height);
		for (var i = 0; i < colors.Length; i++)
		{
			// if alpha of each pixel is equal to 0 then it should NOT be changed
			if (colors[i].a == 0)
			{
				continue;
			}

			// Red and green go up by 0.2, which adds a yellow tint. For example, (0.5, 0.5, 0.5)
			// becomes (0.7, 0.7, 0.5). Values past 1 are clamped when stored.
			Color newColor = new Color(
				colors[i].r + 0.2f,
				colors[i].g + 0.2f,
				colors[i].b,
				colors[i].a
			);

			colors[i] = newColor;
		}

		texture_.SetPixels(colors);

		texture_.name = "test_name";
		// Actually apply all SetPixels
		texture_.Apply();

		return texture_;
	}

	public void modifyTexture()
	{
		SpriteRenderer renderer = GetComponent<SpriteRenderer>();

		Texture2D newTexture = copyTexture(renderer.sprite.texture);

		// The new sprite replaces the old one. Each call brightens the current sprite's texture
		// again.
		renderer.sprite = Sprite.Create(
			newTexture,
			renderer.sprite.rect,
			GameObjectService.calculatePivotOfSpriteObject(gameObject)
		);
	}
}
