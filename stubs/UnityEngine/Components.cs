// Stand-in for Unity's built-in components and assets (rendering, cameras, animation clips, audio,
// text and the Android bridge), written from what the game's scripts call.
// Rendering itself is not rebuilt: what a player would see is printed by the host's `show`.
using System;

namespace UnityEngine
{
	// ---- rendering -------------------------------------------------------------------

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
	}

	public class RenderTexture : Texture { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public Material(Material source) { shader = source.shader; name = source.name; mainTexture = source.mainTexture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[NonSerialized] Material _material;
		public Material sharedMaterial;
		public bool isVisible { get; internal set; }
		public Material material
		{
			get => _material ??= sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
			set => _material = sharedMaterial = value;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public partial class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	// ---- animation and audio ---------------------------------------------------------

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum PlayMode { StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!mute && clip != null) Host.Print("Sound " + clip.name);
		}
		public void Stop() { }
	}

	// ---- text and GUI ----------------------------------------------------------------

	public class TextMesh : Component
	{
		public string text = "";
	}

	// ---- the Android bridge: the game only declares fields of these types --------------

	public class AndroidJavaObject { }

	public class AndroidJavaClass : AndroidJavaObject { }
}

namespace UnityEngine.UI
{
	public class RawImage : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}
}
