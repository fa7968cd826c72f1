/*
 * Camera image effect that hands its angle, center and radius, with the base class material, to
 * the shared distortion routine each rendered frame.
 */
using UnityEngine;

[AddComponentMenu("Image Effects/Twirl")]
[ExecuteInEditMode]
public class TwirlEffect : ImageEffectBase {
	
	public Vector2 radius =new Vector2(0.3f, 0.3f);
	public float angle = 50;
	public Vector2 center =new Vector2(0.5f, 0.5f);
		
    void OnRenderImage (RenderTexture source, RenderTexture destination) {

			ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
    }
}
