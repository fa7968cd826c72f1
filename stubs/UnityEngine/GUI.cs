// Stand-in for Unity's immediate-mode GUI, Graphics.Blit and the camera's screen mapping and image
// effects, written from what the game's scripts call. Rendering itself is not rebuilt: each frame
// every enabled camera calls OnRenderImage on its scripts, and Blit prints the material it is handed
// the first time it is handed it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Graphics
	{
		static readonly HashSet<Material> blitted = new HashSet<Material>();

		internal static void Reset() => blitted.Clear();

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			if (mat != null && blitted.Add(mat)) Host.Print("Blit through " + mat.name);
		}
	}

	public static class GUI
	{
		internal static void Reset() => Graphics.Reset();
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }

		// True in the frame the pointer is released inside the rectangle (GUI coordinates run from the
		// top left; the pointer's from the bottom left), so once per tap.
		public static bool Button(Rect position, string text)
		{
			Vector3 p = Input.mousePosition;
			if (!Input.GetMouseButtonUp(0) || !position.Contains(new Vector2(p.x, Screen.height - p.y))) return false;
			Host.Print($"GUI button \"{text}\"");
			return true;
		}
	}

	public partial class Camera
	{
		// Perspective from the vertical fieldOfView, or orthographic from orthographicSize, into the
		// camera's rect of the screen; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float halfH = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * w / h;
			return new Vector3(rect.x * Screen.width + (v.x / halfW + 1) * 0.5f * w, rect.y * Screen.height + (v.y / halfH + 1) * 0.5f * h, v.z);
		}

		// Each enabled camera hands its image through the OnRenderImage of its enabled scripts in turn,
		// the last one drawing to the screen (destination null).
		internal static void RenderFrame()
		{
			foreach (var cam in Engine.ActiveComponents().OfType<Camera>().Where(c => c.enabled).ToList())
			{
				var effects = cam.gameObject.components.OfType<MonoBehaviour>()
					.Where(mb => mb._enabled && !mb.destroyed && Engine.FindMethod(mb.GetType(), "OnRenderImage", 2) != null).ToList();
				var source = new RenderTexture { name = cam.name };
				for (int i = 0; i < effects.Count; i++)
				{
					var destination = i < effects.Count - 1 ? new RenderTexture { name = cam.name } : null;
					try { Engine.FindMethod(effects[i].GetType(), "OnRenderImage", 2).Invoke(effects[i], new object[] { source, destination }); }
					catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
					source = destination;
				}
			}
		}
	}
}
