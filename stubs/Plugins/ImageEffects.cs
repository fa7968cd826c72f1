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

// Stand-in for ImageEffects: RenderDistortion prints the angle (degrees), centre and radius it is
// given whenever they change for that material, and blits source to destination through it.
public static class ImageEffects
{
	static readonly System.Collections.Generic.Dictionary<Material, string> given = new System.Collections.Generic.Dictionary<Material, string>();

	public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		string line = material.name + ": angle " + angle.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + ", centre " + center + ", radius " + radius;
		if (!given.TryGetValue(material, out string last) || last != line)
		{
			given[material] = line;
			Host.Print("Distortion " + line);
		}
		Graphics.Blit(source, destination, material);
	}
}
