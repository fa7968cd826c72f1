// The online parts of the main scene against the stand-in score server, started in-process on a
// free port: the game-over and menu leaderboards and the house-ad banner.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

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

	static UILabel Label(string path) => GameObject.Find(path).GetComponent<UILabel>();

	/// <summary>A returning player's run, ended by a crash; the game-over screen shows a second on.</summary>
	static Game Over(int seconds)
	{
		var game = new Game(1, prefs: Game.Returning());
		game.Run("click PlayButton", $"wait {seconds}");
		game.Crash();
		game.Run("wait 1.1");
		return game;
	}

	/// <summary>The name submitted at game over posts a new record; the board follows.</summary>
	[Fact]
	public void GameOverPostsANewRecordAndFillsTheBoard()
	{
		int first;
		using (var one = Over(3))
		{
			first = Score.distance;
			string ignored = one.Run("click GameOverSubmitButton", "type GameOverNameInput", "click GameOverSubmitButton", "wait 3");
			Assert.DoesNotContain("scores.example", ignored);
			Assert.False(Named("GameOverBoardHUD").activeSelf);
			string posted = one.Run("type GameOverNameInput Alexandra the Zombie Slayer", "click GameOverSubmitButton", "show");
			Assert.Contains("GameOverLoading: sprite loading", posted);
			Assert.Contains("NewRecordLabel: label \"New Record!\"", posted);
			Assert.Contains("WWW POST http://scores.example/game/postScore.php", one.Run("wait 2.1"));
			Assert.Equal(first, PlayerPrefs.GetInt("HighScoreNew"));
			Assert.Equal("Alexandra the Zombie Slayer", PlayerPrefs.GetString("username"));
		}
		using (var two = Over(5))
		{
			string shown = two.Run("type GameOverNameInput Bob", "click GameOverSubmitButton", "wait 2.1", "show");
			Assert.Contains("WWW POST http://scores.example/game/cronHighscores.php", shown);
			Assert.Contains("WWW POST http://scores.example/game/getnewrecord.php", shown);
			Assert.DoesNotContain("GameOverLoading", shown);
			Assert.Contains("Row1/Name: label \"Bob\"", shown);
			Assert.Contains("Row2/Name: label \"\"", shown);
			shown = two.Run("wait 0.5", "show");
			Assert.Contains("Row2/Rank: label \"2\"", shown);
			Assert.Contains("Row2/Name: label \"Alexandra the ..\"", shown);
			Assert.Contains($"Row2/Score: label \"{first}\"", shown);
			two.Run("wait 0.5");
			Assert.Equal(Color.yellow, Label("GameOverBoardHUD/Row1/Name").color);
			Assert.Equal(Color.white, Label("GameOverBoardHUD/Row2/Name").color);
		}
	}

	/// <summary>The menu board: offline, with no name, then with one and a posted run.</summary>
	[Fact]
	public void MenuBoardAsksForANameThenLoadsTheList()
	{
		using var game = new Game(1, prefs: Game.Returning());
		string off = game.Run("offline", "click HighScoreButton", "show");
		Assert.Contains("ConnectionFailure: label \"Connection failed\"", off);
		Assert.DoesNotContain("HighScoreNameInput", off);
		Assert.DoesNotContain("Row1", off);
		Assert.Contains("HighScoreNameInput: label \"Type Here\"", game.Run("online", "click HighScoreHomeButton", "click HighScoreButton", "show"));
		// The menu has no run to post: the name is kept and the board is read.
		string named = game.Run("type HighScoreNameInput Alice", "click HighScoreSubmitButton", "wait 2.1");
		Assert.DoesNotContain("postScore.php", named);
		Assert.Contains("WWW POST http://scores.example/game/getnewrecord.php", named);
		Assert.Equal("", Label("HighScoreBoardHUD/Row1/Name").text);

		game.Run("click HighScoreHomeButton", "click PlayButton", "wait 3");
		game.Crash();
		int distance = Score.distance;
		game.Run("wait 1.1", "type GameOverNameInput Alice", "click GameOverSubmitButton", "wait 2.1", "click HomeScreenButton", "wait 0.1");
		// With a name stored, the screen loads the list at once.
		string shown = game.Run("click HighScoreButton", "wait 0.05", "show");
		Assert.DoesNotContain("HighScoreNameInput", shown);
		Assert.Contains("Row1/Name: label \"Alice\"", shown);
		Assert.Contains($"Row1/Score: label \"{distance}\"", shown);
		game.Run("wait 0.1");
		Assert.Equal(Color.yellow, Label("HighScoreBoardHUD/Row1/Score").color);
		game.Run("click HighScoreGangButton");
		Assert.True(Named("MeCharacterHUD").activeSelf && !Named("HighScoreHUD").activeSelf);
		game.Run("click MeHomeButton", "wait 0.1", "click HighScoreButton", "click HighScoreBoostButton");
		Assert.True(Named("ShopHUD").activeSelf && !Named("HighScoreHUD").activeSelf);
		Assert.Contains("Scene templeRun loaded", game.Run("click ShopHomeButton", "click HighScoreButton", "key escape"));
	}

	/// <summary>The banner's frames, each once, in the order shown (from the sheet's first) over the next count twentieths of a second.</summary>
	static List<Rect> Frames(Game game, int count)
	{
		var image = Named("HouseAdBanner").GetComponent<RawImage>();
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

	/// <summary>The banner list, the sheet saved once, its frames, the next banner, the link.</summary>
	[Fact]
	public void BannerLoadsItsSheetsAndStepsTheFrames()
	{
		Hosts("scores.example");
		using (var none = new Game(1))
		{
			none.Run("wait 1");
			Assert.Contains("WWW GET http://cdn.example/banners.json: no stand-in serves this host", none.Output);
			Assert.Equal(Color.clear, Named("HouseAdBanner").GetComponent<RawImage>().color);
		}
		Hosts("scores.example", "cdn.example");
		using var game = new Game(1);
		var image = Named("HouseAdBanner").GetComponent<RawImage>();
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", game.Run("click HouseAdBanner"));
		var frames = Frames(game, 24);
		Assert.Contains("WWW GET http://cdn.example/banners/zombie.png", game.Output);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "zombie.png")));
		Assert.Equal(Color.white, image.color);
		Assert.Equal((512, 256), (image.texture.width, image.texture.height));
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=example.zombie", game.Run("click HouseAdBanner"));
		var grid = Enumerable.Range(0, 8).Select(f => new Rect(f % 4 * 0.25f, f < 4 ? 0.5f : 0f, 0.25f, 0.5f));
		Assert.Equal(grid, frames);

		// After waitForNextAnimSec the next banner is stored and shown, and the last one's texture freed.
		var sheet = image.texture;
		string next = game.Run("wait 2.5", "click HouseAdBanner");
		Assert.False(sheet);
		Assert.Contains("WWW GET http://cdn.example/banners/coins.png", next);
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=example.coins", next);
		Assert.Equal(1, PlayerPrefs.GetInt("HCCurrentIndex"));
		frames = Frames(game, 24);
		Assert.Equal(new[] { new Rect(0, 0.5f, 0.5f, 0.5f), new Rect(0.5f, 0.5f, 0.5f, 0.5f), new Rect(0, 0, 0.5f, 0.5f), new Rect(0.5f, 0, 0.5f, 0.5f) }, frames);

		// Hidden and shown again, the banner loads and animates anew.
		image.gameObject.SetActive(false);
		image.gameObject.SetActive(true);
		Assert.True(Frames(game, 24).Count > 1);
	}
}
