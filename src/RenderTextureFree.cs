/*
 * Copies a region of the current render target into a new RGB24 texture; the parameterless
 * overload captures the whole screen.
 */
using UnityEngine;

public class RenderTextureFree
{
	public static Texture2D Capture() {
		return Capture(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
	}
	
	public static Texture2D Capture(Rect captureZone, int destX, int destY) 
	{
		// The texture grows by the destination offset so the copied rect fits; for example, a
		// 100x50 rect written at (10, 0) needs a 110x50 texture.
		int x = Mathf.RoundToInt (captureZone.width) + destX;
		int y = (Mathf.RoundToInt (captureZone.height) + destY);
		Texture2D texture = new Texture2D (x, y, TextureFormat.RGB24, false);

		texture.ReadPixels (captureZone, destX, destY, false);
		texture.Apply ();
		return texture;
	}
}
