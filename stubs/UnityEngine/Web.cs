// Stand-in for Unity's WWW, WWWForm and Texture2D, written from what the game's scripts call.
// WWW sends real HTTP through HttpClient (GET, or POST of a WWWForm as form-urlencoded). The game's
// servers cannot be had: the setting GAME_HOSTS ("scores.example=127.0.0.1:8080,cdn.example=...")
// sends a host name to a local stand-in (stubs/ScoreServer); any other host, an unreachable one, or
// the host being offline gives an error, as a phone without a network does. Frames here run faster
// than real time, so game time waits on a request in flight: it is answered by the next frame.
// Texture2D.LoadImage reads the size of PNG and JPG bytes with StbImageSharp.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Nothing is drawn here, so no pixel is kept.
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }

		/// <summary>Takes the decoded image's size; false (the texture kept) for bytes that are not
		/// an image.</summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (image == null || image.Width <= 0 || image.Height <= 0) return false;
			width = image.Width;
			height = image.Height;
			return true;
		}
	}

	// ---- network ---------------------------------------------------------------------

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
		public void AddField(string name, int value) => AddField(name, value.ToString());
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = true })
			{ Timeout = TimeSpan.FromSeconds(10) };

		readonly Task request;
		string _error;
		byte[] _bytes;

		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return _error; } }
		public byte[] bytes { get { Finish(); return _bytes ?? new byte[0]; } }
		public string text => Encoding.UTF8.GetString(bytes);

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			var message = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, (Uri)null);
			if (form != null) message.Content = new FormUrlEncodedContent(form.fields);
			_error = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? Route(message, uri) : "not a web address";
			Host.Print($"WWW {message.Method} {url}{(_error == null ? "" : ": " + _error)}");
			if (_error == null) request = Send(message);
		}

		/// <summary>Sends a mapped host name to its local stand-in, keeping the name as the Host header;
		/// an error for the offline host and for names with no stand-in.</summary>
		static string Route(HttpRequestMessage message, Uri uri)
		{
			if (uri.Scheme != "http" && uri.Scheme != "https") return "not a web address";
			if (!Host.Online) return "offline, no network";
			foreach (var entry in (Host.Setting("GAME_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] pair = entry.Split('=', 2);
				if (pair.Length != 2 || !string.Equals(pair[0], uri.Host, StringComparison.OrdinalIgnoreCase)) continue;
				message.Headers.Host = uri.Authority;
				message.RequestUri = new UriBuilder(uri) { Scheme = "http", Host = pair[1].Split(':')[0],
					Port = pair[1].Contains(':') ? int.Parse(pair[1].Split(':')[1]) : 80 }.Uri;
				return null;
			}
			return "no stand-in serves this host";
		}

		async Task Send(HttpRequestMessage message)
		{
			try
			{
				using var response = await client.SendAsync(message).ConfigureAwait(false);
				_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) _error = $"{(int)response.StatusCode} {response.ReasonPhrase}";
			}
			catch (TaskCanceledException) { _error = "no answer within 10 s"; }
			catch (Exception) { _error = "the stand-in could not be reached"; }
		}

		void Finish() => request?.Wait();

		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
		public void Dispose() { }
	}

}
