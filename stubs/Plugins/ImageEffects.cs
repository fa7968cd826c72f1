// Stand-in for Unity's standard-assets image effect classes: ImageEffectBase (a shader and the
// material made from it) and ImageEffects.RenderDistortion (the twirl and vortex blit).
using UnityEngine;

// Stand-in for ImageEffectBase: holds the effect's shader; material is made from it on first use.
public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	protected Material material
	{
		get
		{
			if (m_Material == null) m_Material = new Material(shader);
			return m_Material;
		}
	}
}

// Stand-in for ImageEffects: RenderDistortion sets the angle (radians), centre and radius on the
// material and blits source to destination through it.
public static class ImageEffects
{
	public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		Graphics.Blit(source, destination, material);
	}
}
