using UnityEngine;

/// <summary>
/// Camera image effect like the twirl one but with a wider default radius of 0.4, passing angle,
/// center and radius to the distortion routine.
/// </summary>
[AddComponentMenu("Image Effects/Vortex")]
[ExecuteInEditMode]
public class VortexEffect : ImageEffectBase {
	
	public Vector2 radius =new Vector2(0.4f, 0.4f);
	public float angle =50;
	public Vector2 center =new Vector2(0.5f, 0.5f);
		
    void OnRenderImage (RenderTexture source, RenderTexture destination) {

			ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
    }
}
