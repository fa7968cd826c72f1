// Stand-in for Unity's immediate-mode GUI, Graphics.Blit and the camera's screen mapping, written
// from what the game's scripts call. Rendering itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		internal static void Reset() { color = Color.white; depth = 0; }
		internal static void BeginFrame() { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) => false;
	}

	public partial class Camera
	{
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
		internal static void RenderFrame() { }
	}
}
