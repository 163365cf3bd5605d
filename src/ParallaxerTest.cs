/*
 * Checks every rendered frame for unexpected colors. After each frame ends it captures the whole
 * screen and throws on the first pixel whose color is not in expectedColors. The error reports the
 * capture count, the pixel index and the screen size.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Linq;

public class ParallaxerTest : MonoBehaviour
{	
	public float refresh = 1;
	public Color[] expectedColors;
	
	private long count;
	
	private void __I_AM_IOS_LINQ_HACK_FUNC(){
		var l = new System.Collections.Generic.List<int>();
	}
	
	IEnumerator Start ()
	{
		while(true)
		{
			yield return new WaitForEndOfFrame();
			SimulateRenderTexure();			
		}
	}
	
	void SimulateRenderTexure ()
	{
		Texture2D texture = RenderTextureFree.Capture();
		Color[] pixels = texture.GetPixels ();
		// The pixels are already held in the array, so the capture texture is destroyed before the
		// scan begins.
		Destroy (texture);
		count++;
		
		for (int i = 0; i < pixels.Count(); i++) {
			var pix = pixels[i];
			if (!expectedColors.Contains (pix)) {
				throw new UnityException ("artifact!!! " + pix + " on " + count + "update; pixNum: " + i + "; width: " + Screen.width + "; height: " + Screen.height);
			}
		}
	}
}
