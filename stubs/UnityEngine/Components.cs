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
	// ---- physics ---------------------------------------------------------------------

	public static class Physics
	{
		internal static void Reset() { }
		internal static void Step() { }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class BoxCollider2D : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector2 size = Vector2.one;
	}

	public class CharacterController : Collider
	{
		public float height = 2, radius = 0.5f;
		public Vector3 center;
		public bool isGrounded { get; internal set; }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode) { }
		public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
		public void AddTorque(Vector3 torque, ForceMode mode) { }
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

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
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		internal static void StepVisibility() { }
	}

	// ---- animation and audio ---------------------------------------------------------

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name => clip.name;
		public float speed = 1, time;
		public float length => clip.length;
		public WrapMode wrapMode;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		[NonSerialized] Dictionary<string, AnimationState> states;
		Dictionary<string, AnimationState> States => states ??= clips.Where(c => c != null)
			.ToDictionary(c => c.name, c => new AnimationState { clip = c, wrapMode = c.wrapMode });
		public AnimationState this[string name] => States.TryGetValue(name, out var s) ? s : null;
		public IEnumerator GetEnumerator() => States.Values.GetEnumerator();
		public AnimationClip GetClip(string name) => this[name]?.clip;
		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
		public bool Play(string name, PlayMode mode) => this[name] != null;
		public void CrossFade(string name) { }
		public void CrossFade(string name, float fadeLength) { }
		public bool IsPlaying(string name) => false;
		public bool isPlaying => false;
		public void Stop() { }
		public void Stop(string name) { }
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
