// Stand-in for the game's servers (a game's server: a plain stand-in): the online leaderboard that
// GlobalHighScoreDataScript posts to and reads (game/postScore.php, game/cronHighscores.php,
// game/getnewrecord.php) and the house-ad server that HCAnimatedBanner reads (banners.json and a
// blank PNG sprite sheet per banner). A minimal HTTP/1.1 server on 127.0.0.1; the data is kept in
// memory. Tests start it in-process on a free port; Main starts it from the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class ScoreServer
{
	class Entry { public string uid, name; public int score; public long order; }

	// Two banners: a 4x2 sheet of 128x128 frames and a 2x2 sheet of 128x64 frames.
	static readonly (string id, int w, int h, int sw, int sh, int count, double wait, double next, string link)[] banners =
	{
		("zombie.png", 512, 256, 128, 128, 8, 0.1, 3.0, "https://play.google.com/store/apps/details?id=example.zombie"),
		("coins.png", 256, 128, 128, 64, 4, 0.25, 3.0, "https://play.google.com/store/apps/details?id=example.coins"),
	};

	readonly Dictionary<string, Entry> scores = new Dictionary<string, Entry>();
	readonly Dictionary<string, byte[]> sheets = banners.ToDictionary(b => b.id, b => BlankPng(b.w, b.h));
	TcpListener listener;
	long posted;

	/// <summary>Where each request and its answer is written (the console when run from Main).</summary>
	public TextWriter Log;
	public int Port { get; private set; }

	/// <summary>Listens on 127.0.0.1 at the port (0: a free one).</summary>
	public void Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(AcceptLoop);
	}

	public void Stop()
	{
		listener?.Stop();
		listener = null;
	}

	async Task AcceptLoop()
	{
		var l = listener;
		while (true)
		{
			TcpClient client;
			try { client = await l.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Serve(client));
		}
	}

	// ---- HTTP ------------------------------------------------------------------------

	void Serve(TcpClient client)
	{
		using (client)
		using (var stream = client.GetStream())
		{
			try
			{
				string head = ReadHead(stream);
				if (head == null) return;
				string[] lines = head.Split("\r\n");
				string[] request = lines[0].Split(' ');
				var headers = lines.Skip(1).Select(h => h.Split(':', 2)).Where(h => h.Length == 2)
					.ToDictionary(h => h[0].Trim().ToLowerInvariant(), h => h[1].Trim());
				int length = headers.TryGetValue("content-length", out var cl) ? int.Parse(cl) : 0;
				byte[] body = new byte[length];
				for (int read = 0; read < length;)
				{
					int n = stream.Read(body, read, length - read);
					if (n == 0) break;
					read += n;
				}
				string host = headers.TryGetValue("host", out var h) ? h : "127.0.0.1:" + Port;
				string path = request[1].Split('?')[0];
				var form = Fields(Encoding.UTF8.GetString(body));
				var (status, type, answer) = Answer(path, form, host);
				Log?.WriteLine($"{request[0]} {path}{(form.Count > 0 ? " " : "")}{string.Join("&", form.Select(f => f.Key + "=" + f.Value))} -> {status} " +
					(type.StartsWith("text") ? answer.Length == 0 ? "(empty)" : Encoding.UTF8.GetString(answer).Replace("\n", " | ") : $"{answer.Length} bytes"));
				string reason = status == 200 ? "OK" : "Not Found";
				byte[] top = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} {reason}\r\nContent-Type: {type}\r\nContent-Length: {answer.Length}\r\nConnection: close\r\n\r\n");
				stream.Write(top);
				stream.Write(answer);
			}
			catch (IOException) { }
		}
	}

	static string ReadHead(NetworkStream stream)
	{
		var head = new List<byte>();
		while (head.Count < 65536)
		{
			int b = stream.ReadByte();
			if (b < 0) return null;
			head.Add((byte)b);
			int n = head.Count;
			if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n')
				return Encoding.ASCII.GetString(head.ToArray(), 0, n - 4);
		}
		return null;
	}

	static Dictionary<string, string> Fields(string body)
	{
		var fields = new Dictionary<string, string>();
		foreach (var pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=', 2);
			fields[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return fields;
	}

	// ---- the addresses -------------------------------------------------------------

	(int, string, byte[]) Answer(string path, Dictionary<string, string> form, string host)
	{
		const string text = "text/plain; charset=utf-8";
		switch (path)
		{
			case "/game/postScore.php":
				if (!form.TryGetValue("uid", out var uid) || !int.TryParse(form.GetValueOrDefault("score"), out int score))
					return (200, text, Encoding.UTF8.GetBytes("missing uid or score"));
				lock (scores)
				{
					if (!scores.TryGetValue(uid, out var e)) scores[uid] = e = new Entry { uid = uid, score = int.MinValue };
					e.name = form.GetValueOrDefault("name", "");
					if (score > e.score) { e.score = score; e.order = ++posted; }
				}
				return (200, text, Encoding.UTF8.GetBytes("done"));
			case "/game/cronHighscores.php":
				return (200, text, Encoding.UTF8.GetBytes("done"));
			case "/game/getnewrecord.php":
				lock (scores)
				{
					var best = scores.Values.OrderByDescending(e => e.score).ThenBy(e => e.order).Take(5);
					return (200, text, Encoding.UTF8.GetBytes(string.Join("\n", best.Select((e, i) => $"{e.name}${e.score}${i + 1}${e.uid}"))));
				}
			case "/banners.json":
				return (200, "application/json", Encoding.UTF8.GetBytes(BannerList(host)));
		}
		if (path.StartsWith("/banners/") && sheets.TryGetValue(path.Substring("/banners/".Length), out var png))
			return (200, "image/png", png);
		return (404, text, Encoding.UTF8.GetBytes("not found"));
	}

	/// <summary>The banner list in the form HCAnimatedBanner reads; the sheets' addresses are on the
	/// host name the list was asked for.</summary>
	static string BannerList(string host)
	{
		string F(double d) => d.ToString("0.0##", System.Globalization.CultureInfo.InvariantCulture);
		return "[" + string.Join(",", banners.Select(b =>
			$"{{\"textureIdName\":\"{b.id}\",\"textureUrl\":\"http://{host}/banners/{b.id}\"," +
			$"\"textureWidth\":{b.w},\"textureHeight\":{b.h},\"spriteWidth\":{b.sw},\"spriteHeight\":{b.sh},\"spriteCount\":{b.count}," +
			$"\"animWaitTime\":{F(b.wait)},\"transitionUrlAndroid\":\"{b.link}\",\"transitionUrlIOS\":\"{b.link}\"," +
			$"\"waitForNextAnimSec\":{F(b.next)}}}")) + "]";
	}

	// ---- a blank PNG -----------------------------------------------------------------

	/// <summary>A fully transparent RGBA PNG of the given size.</summary>
	static byte[] BlankPng(int width, int height)
	{
		var idat = new MemoryStream();
		using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true))
			z.Write(new byte[(width * 4 + 1) * height]);
		var png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		var ihdr = new List<byte>();
		ihdr.AddRange(BigEndian(width));
		ihdr.AddRange(BigEndian(height));
		ihdr.AddRange(new byte[] { 8, 6, 0, 0, 0 });
		Chunk(png, "IHDR", ihdr.ToArray());
		Chunk(png, "IDAT", idat.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		png.Write(BigEndian(data.Length));
		png.Write(typed);
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typed)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
		}
		png.Write(BigEndian((int)~crc));
	}

	// ---- the command line --------------------------------------------------------------

	/// <summary>dotnet run --project stubs/ScoreServer -- [port]: serves until it is stopped.</summary>
	public static int Main(string[] args)
	{
		var server = new ScoreServer { Log = Console.Out };
		server.Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
		Console.WriteLine($"Score server on http://127.0.0.1:{server.Port}/ (game/postScore.php, game/cronHighscores.php, game/getnewrecord.php, banners.json)");
		Console.Out.Flush();
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}
}
