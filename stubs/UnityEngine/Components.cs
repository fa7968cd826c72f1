// Stand-in for Unity's built-in components and assets (physics, rendering, cameras, animation,
// audio, text, GUI, WWW and the Android bridge), written from what the game's scripts call.
// Rendering itself is not rebuilt: what a player would see is printed by the host's `show`.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	// ---- rendering -------------------------------------------------------------------

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
		public bool isSupported => true;
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class RenderTexture : Texture { }

	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader?.name; }
		public Material(Material source) { shader = source.shader; name = source.name; properties = new Dictionary<string, object>(source.properties); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Color color { get => properties.TryGetValue("_Color", out var c) ? (Color)c : Color.white; set => properties["_Color"] = value; }
		public void SetFloat(string name, float value) => properties[name] = value;
		public float GetFloat(string name) => properties.TryGetValue(name, out var v) ? (float)v : 0;
		public void SetVector(string name, Vector4 value) => properties[name] = value;
		public Vector4 GetVector(string name) => properties.TryGetValue(name, out var v) ? (Vector4)v : default;
		public void SetTexture(string name, Texture value) => properties[name] = value;
		public Texture GetTexture(string name) => properties.TryGetValue(name, out var v) ? (Texture)v : null;
		public void SetColor(string name, Color value) => properties[name] = value;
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
		public Material[] materials { get => new[] { material }; set => material = value.FirstOrDefault(); }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public partial class Camera : Behaviour
	{
		public float depth;
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	// ---- animation and audio ---------------------------------------------------------

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop, playOnAwake = true;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!mute && clip != null) Host.Print("Sound " + clip.name);
		}
		public void Play() { isPlaying = true; if (!mute && clip != null) Host.Print("Sound " + clip.name); }
		public void Stop() => isPlaying = false;
	}

	// ---- text and GUI ----------------------------------------------------------------

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	// ---- the Android bridge (nothing to call here) ------------------------------------

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) => default;
		public T GetStatic<T>(string field) => default;
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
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
