// Stand-in for Unity's WWW, WWWForm and Texture2D, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] pixels = { Color.clear };
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void Apply() { }
		public bool LoadImage(byte[] data) => false;
	}

	// ---- network ---------------------------------------------------------------------

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	public class WWW : IDisposable
	{
		public string url { get; }
		public bool isDone { get; protected set; }
		public string error { get; protected set; }
		public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
		public byte[] bytes { get; protected set; }
		public WWW(string url) { this.url = url; isDone = true; error = "unreachable"; }
		public WWW(string url, WWWForm form) : this(url) { }
		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
		public void Dispose() { }
	}

}
