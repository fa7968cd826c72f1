// The online parts of the main scene against the stand-in score server, started in-process on a
// free port: the game-over and menu leaderboards (issue 10) and the house-ad banner (issue 12).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : IDisposable
{
	readonly ScoreServer server = new ScoreServer();

	public OnlineTests()
	{
		server.Start(0);
		Hosts("scores.example", "cdn.example");
		HudManagerScript.hideFlag = false;
	}

	public void Dispose()
	{
		server.Stop();
		Environment.SetEnvironmentVariable("GAME_HOSTS", null);
	}

	void Hosts(params string[] names) =>
		Environment.SetEnvironmentVariable("GAME_HOSTS", string.Join(",", names.Select(n => $"{n}=127.0.0.1:{server.Port}")));

	static GameObject Obj(string name) => Engine.SceneObjects().First(g => g.name == name);
	static UILabel Label(string path) => GameObject.Find(path).GetComponent<UILabel>();
	static void Distance(int d) => Obj("GameManager").GetComponent<ScoreHandler>().distance = d;

	/// <summary>Issue 10, job 1: the name submitted at game over posts a new record; the board follows.</summary>
	[Fact]
	public void GameOverPostsANewRecordAndFillsTheBoard()
	{
		using (var one = new Game(1))
		{
			Distance(120);
			Obj("Game_overHUD").SetActive(true);
			string ignored = one.Run("click GameOverSubmitButton", "type GameOverNameInput", "click GameOverSubmitButton", "wait 3");
			Assert.DoesNotContain("scores.example", ignored);
			Assert.False(Obj("GameOverBoardHUD").activeSelf);
			string posted = one.Run("type GameOverNameInput Alexandra the Zombie Slayer", "click GameOverSubmitButton", "show");
			Assert.Contains("GameOverLoading: sprite loading", posted);
			Assert.Contains("NewRecordLabel: label \"New Record!\"", posted);
			Assert.Contains("WWW POST http://scores.example/game/postScore.php", one.Run("wait 2.1"));
			Assert.Equal(120, PlayerPrefs.GetInt("HighScoreNew"));
			Assert.Equal("Alexandra the Zombie Slayer", PlayerPrefs.GetString("username"));
		}
		using (var two = new Game(1))
		{
			Distance(300);
			Obj("Game_overHUD").SetActive(true);
			string shown = two.Run("type GameOverNameInput Bob", "click GameOverSubmitButton", "wait 2.1", "show");
			Assert.Contains("WWW POST http://scores.example/game/cronHighscores.php", shown);
			Assert.Contains("WWW POST http://scores.example/game/getnewrecord.php", shown);
			Assert.DoesNotContain("GameOverLoading", shown);
			Assert.Contains("Row1/Name: label \"Bob\"", shown);
			Assert.Contains("Row2/Name: label \"\"", shown);
			shown = two.Run("wait 0.5", "show");
			Assert.Contains("Row2/Rank: label \"2\"", shown);
			Assert.Contains("Row2/Name: label \"Alexandra the ..\"", shown);
			Assert.Contains("Row2/Score: label \"120\"", shown);
			two.Run("wait 0.5");
			Assert.Equal(Color.yellow, Label("GameOverBoardHUD/Row1/Name").color);
			Assert.Equal(Color.white, Label("GameOverBoardHUD/Row2/Name").color);
		}
	}

	/// <summary>Issue 10, job 2: the menu board, offline, with no name, then with one.</summary>
	[Fact]
	public void MenuBoardAsksForANameThenLoadsTheList()
	{
		void Open(Game g) { g.Run("click HighScoreButton"); Obj("HighScoreHUD").SetActive(true); }
		using (var one = new Game(1))
		{
			one.Run("offline");
			Open(one);
			string off = one.Run("show");
			Assert.Contains("ConnectionFailure: label \"Connection failed\"", off);
			Assert.DoesNotContain("HighScoreNameInput", off);
			Assert.DoesNotContain("Row1", off);
			Obj("HighScoreHUD").SetActive(false);
			Obj("ConnectionFailure").SetActive(false);
			one.Run("online");
			Open(one);
			Assert.Contains("HighScoreNameInput: label \"Type Here\"", one.Run("show"));
			Distance(250);
			string posted = one.Run("type HighScoreNameInput Alice", "click HighScoreSubmitButton", "wait 2.1");
			Assert.Contains("WWW POST http://scores.example/game/postScore.php", posted);
			Assert.Contains("WWW POST http://scores.example/game/getnewrecord.php", posted);
			Assert.Equal("Alice", Label("HighScoreBoardHUD/Row1/Name").text);
		}
		using (var two = new Game(1))
		{
			Distance(400);
			Open(two);
			two.Run("type HighScoreNameInput Bob", "click HighScoreSubmitButton", "wait 2.5");
			// With a name stored, the screen loads the list at once, a row each 0.1 s.
			Assert.Contains("Scene templeRun loaded", two.Run("click HighScoreHomeButton"));
			Open(two);
			string shown = two.Run("wait 0.05", "show");
			Assert.DoesNotContain("HighScoreNameInput", shown);
			Assert.Contains("Row1/Name: label \"Bob\"", shown);
			Assert.Contains("Row2/Name: label \"\"", shown);
			shown = two.Run("wait 0.1", "show");
			Assert.Contains("Row2/Name: label \"Alice\"", shown);
			Assert.Contains("Row2/Score: label \"250\"", shown);
			two.Run("wait 0.1");
			Assert.Equal(Color.yellow, Label("HighScoreBoardHUD/Row1/Score").color);
			two.Run("click HighScoreGangButton");
			Assert.True(Obj("MeCharacterHUD").activeSelf && !Obj("HighScoreHUD").activeSelf);
			Open(two);
			two.Run("click HighScoreBoostButton");
			Assert.True(Obj("ShopHUD").activeSelf && !Obj("HighScoreHUD").activeSelf);
			Open(two);
			Assert.Contains("Scene templeRun loaded", two.Run("key escape"));
		}
	}

	/// <summary>The banner's frames, each once, in the order shown (from the sheet's first) over the next count twentieths of a second.</summary>
	static List<Rect> Frames(Game game, int count)
	{
		var image = Obj("HouseAdBanner").GetComponent<RawImage>();
		var frames = new List<Rect>();
		for (int i = 0; i < count; i++)
		{
			game.Run("wait 0.05");
			if (image.uvRect != new Rect(0, 0, 1, 1) && !frames.Contains(image.uvRect)) frames.Add(image.uvRect);
		}
		// From the first frame of the sheet, wherever sampling began.
		var first = new Rect(0, 0.5f, frames.Min(f => f.width), 0.5f);
		return frames.SkipWhile(f => f != first).Concat(frames.TakeWhile(f => f != first)).ToList();
	}

	/// <summary>Issue 12: the banner list, the sheet saved once, its frames, the next banner, the link.</summary>
	[Fact]
	public void BannerLoadsItsSheetsAndStepsTheFrames()
	{
		Hosts("scores.example");
		using (var none = new Game(1))
		{
			none.Run("wait 1");
			Assert.Contains("WWW GET http://cdn.example/banners.json: Cannot resolve destination host", none.Output);
			Assert.Equal(Color.clear, Obj("HouseAdBanner").GetComponent<RawImage>().color);
			Assert.False(new Texture2D(1, 1).LoadImage(new byte[] { 1, 2, 3 }));
		}
		Hosts("scores.example", "cdn.example");
		using var game = new Game(1);
		var image = Obj("HouseAdBanner").GetComponent<RawImage>();
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", game.Run("click HouseAdBanner"));
		var frames = Frames(game, 24);
		Assert.Contains("WWW GET http://cdn.example/banners/zombie.png", game.Output);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "zombie.png")));
		Assert.Equal(Color.white, image.color);
		Assert.Equal((512, 256), (image.texture.width, image.texture.height));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=example.zombie", game.Run("click HouseAdBanner"));
		var grid = Enumerable.Range(0, 8).Select(f => new Rect(f % 4 * 0.25f, f < 4 ? 0.5f : 0f, 0.25f, 0.5f));
		Assert.Equal(grid, frames);

		// After waitForNextAnimSec the next banner is stored and shown.
		string next = game.Run("wait 2.5", "click HouseAdBanner");
		Assert.Contains("WWW GET http://cdn.example/banners/coins.png", next);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=example.coins", next);
		Assert.Equal(1, PlayerPrefs.GetInt("HCCurrentIndex"));
		frames = Frames(game, 24);
		Assert.Equal(new[] { new Rect(0, 0.5f, 0.5f, 0.5f), new Rect(0.5f, 0.5f, 0.5f, 0.5f), new Rect(0, 0, 0.5f, 0.5f), new Rect(0.5f, 0, 0.5f, 0.5f) }, frames);

		// The banner rises while the HUD hides it.
		float y = image.transform.position.y;
		HudManagerScript.hideFlag = true;
		game.Run("wait 0.1");
		Assert.Equal(y + 150, image.transform.position.y);
	}
}
