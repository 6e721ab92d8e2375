/*
 * Image effect that draws each rendered frame through the material's shader into the destination.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Edge Detection (Color)")]
public class EdgeDetectEffect : ImageEffectBase {
	public float  threshold = 0.2f;

	void  OnRenderImage ( RenderTexture  source ,  RenderTexture  destination  ) 
	{
		// The shader gets the square of threshold, so 0.2 is passed as 0.04.
		material.SetFloat("_Treshold", threshold * threshold);
		Graphics.Blit(source, destination, material);		
	}
}
