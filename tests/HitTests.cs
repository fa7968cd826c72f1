/*
 * Each test starts scene 1 as a returning player through Running, puts pool objects or a zombie
 * ahead of the runner with Ahead, and steps time with host commands. It then checks the game's
 * state, the PlayerPrefs it wrote and the lines it printed. Only Game's constructor resets state,
 * so each test builds its own Game and disposes it with using.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class HitTests
{
	/// <summary>
	/// The extra prefs run after Returning, so they add to or override its TUTORIAL and Touch
	/// values; the click and the 2.5 s wait leave the run going before the test acts.
	/// </summary>
	static Game Running(System.Action prefs = null)
	{
		var game = new Game(1, prefs: () => { Game.Returning()(); prefs?.Invoke(); });
		game.Run("click PlayButton", "wait 2.5");
		return game;
	}

	[Fact]
	public void ContactsKillStumbleAndThenEndTheRun()
	{
		using var game = Running();
		// The pool's first power-up is met first; the zombie after it is expected to be knocked
		// away (speed over 50) with zombie_hit, not stumbled into.
		Ahead(Pool._powerUpsPoolArr[0]);
		game.Run("wait 0.3");
		var zombie = Ahead((GameObject)Object.Instantiate(ZombiePrefab, Vector3.zero, Quaternion.identity));
		string kill = game.Run("wait 0.4");
		Assert.Contains("Sound zombie_hit", kill);
		Assert.Equal(15, Score.coins);
		Assert.True(zombie.GetComponent<Rigidbody>().velocity.magnitude > 50);
		game.Run("wait 8");

		var drum = Ahead(Pool._obstaclePoolArr.First(o => o.name == "Drum" && !o.activeSelf));
		var body = drum.transform.Find("Body").GetComponent<Collider>();
		var chaser = Chaser;
		Assert.False(chaser.isZombieVisible);
		string hit = "";
		// Polls in 0.02 s steps, at most 30 (0.6 s), until the drum's Body turns trigger, the sign
		// of the stumble; output is gathered across steps because the sound may print in any of
		// them.
		for (int i = 0; i < 30 && !body.isTrigger; i++) hit += game.Run("wait 0.02");
		Assert.True(body.isTrigger);
		Assert.Equal("hit", Clip);
		var camera = GameObject.Find("Main Camera").transform;
		// During the stumble the camera is shaken off its rest spot, and 0.4 s later it is back at
		// zero.
		Assert.NotEqual(Vector3.zero, camera.localPosition);
		hit += game.Run("wait 0.05");
		Assert.Contains("Sound dragon_voice", hit);
		Assert.True(chaser.isZombieVisible && chaser.hit);
		Assert.True(chaser.drumMob.activeSelf);
		game.Run("wait 0.4");
		Assert.Equal(Vector3.zero, camera.localPosition);
		Assert.False(body.isTrigger);
		Assert.Equal(GameState.GameRunning, Handler.gameState);

		// A second drum soon after the stumble ends the run rather than causing another stumble.
		Ahead(Pool._obstaclePoolArr.First(o => o.name == "Drum" && !o.activeSelf));
		string end = game.Run("wait 0.4");
		Assert.Equal(GameState.GameOver, Handler.gameState);
		Assert.Equal("dead_two", Clip);
		Assert.Contains("Flurry: event \"Obstacle hit by Drum\"", end);
	}

	[Fact]
	public void AfterAStumbleTheChaserGoesBackToItsIdleSpot()
	{
		using var game = Running();
		var chaser = Chaser;
		Ahead(Pool._obstaclePoolArr.First(o => o.name == "Drum" && !o.activeSelf));
		// Up to 30 frames for drumMob to appear, then up to 150 for it to go, so the check of the
		// chaser's spot happens once the stumble is over.
		for (int i = 0; i < 30 && !chaser.drumMob.activeSelf; i++) Engine.Step();
		Assert.True(chaser.drumMob.activeSelf);
		for (int i = 0; i < 150 && chaser.drumMob.activeSelf; i++) Engine.Step();
		Assert.Equal(GameState.GameRunning, Handler.gameState);
		Assert.True(chaser.transform.position == new Vector3(0, 3.93f, -70));	// where the scene put it
	}

	[Fact]
	public void GameOverShowsTheRunAndKeepsTheBestScores()
	{
		// With the seeded 5, 7 and 9, the check below expects 5 to drop out and this run's
		// distance to take the last slot.
		using var game = Running(() => { PlayerPrefs.SetInt("0highscore", 5); PlayerPrefs.SetInt("1highscore", 7); PlayerPrefs.SetInt("2highscore", 9); });
		// One coin is picked up, so COINS rises by exactly 1 and the game-over coin label reads 1.
		Ahead(Pool._coinPool.First(c => !c.activeSelf));
		game.Run("wait 0.3");
		int coins = PlayerPrefs.GetInt("COINS");
		game.Crash();
		Assert.Equal(GameState.GameOver, Handler.gameState);
		int distance = Score.distance;
		// The game-over HUD is still hidden 0.9 s after the crash and shown by 1.1 s; the ad comes
		// between 2.4 s and 2.7 s.
		Assert.DoesNotContain("Game_overHUD", game.Run("wait 0.9", "show"));
		string over = game.Run("wait 0.2", "show");
		Assert.DoesNotContain("Game_playHUD", over);
		Assert.Contains($"GameOverScoreLabel: label \"{distance}\"", over);
		Assert.Contains("GameOverCoinLabel: label \"1\"", over);
		Assert.Equal(coins + 1, PlayerPrefs.GetInt("COINS"));
		Assert.Equal(distance, PlayerPrefs.GetInt("SCORE"));
		Assert.Equal(new[] { 7, 9, distance }, new[] { 0, 1, 2 }.Select(i => PlayerPrefs.GetInt(i + "highscore")));
		Assert.DoesNotContain("Nend", game.Run("wait 1.3"));
		Assert.Contains("Nend: interstitial ad shown", game.Run("wait 0.3"));
	}

	[Fact]
	public void PauseResumeHomeAndRestart()
	{
		using var game = Running();
		string paused = game.Run("key escape", "wait 0.6", "show");
		Assert.Equal(GameState.GamePaused, Handler.gameState);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("MovingPanel: at (56.95, 0.00, 15.66)", paused);
		// While paused, the pause button's message is switched to resume, so clicking it again
		// resumes.
		Assert.Equal("ResumeClickBtn", GameObject.Find("PauseButton").GetComponent<UIButtonMessage>().functionName);
		Assert.Contains("PauseSoundButton/Background: sprite sound_pause", paused);
		game.Run("click PauseButton", "wait 0.7");
		Assert.Equal(GameState.GameRunning, Handler.gameState);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(GameObject.Find("Game_pauseHUD"));
		float z = Runner.position.z;
		// Timescale is 0 while paused, so a second of waiting must leave the runner's z unchanged.
		game.Run("click PauseButton", "wait 1");
		Assert.Equal(z, Runner.position.z);
		// Going to the background during a run pauses it; Home from there must restore timescale 1
		// and the ready state.
		game.Run("click ResumeButton", "wait 0.7", "background");
		Assert.Equal(GameState.GamePaused, Handler.gameState);
		Assert.DoesNotContain("Exception", game.Run("foreground", "click HomeButton", "wait 0.1"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(GameObject.Find("Main_menuHUD"));
		Assert.Equal(GameState.GameReady, Handler.gameState);

		Assert.DoesNotContain("Exception", game.Run("click PlayButton", "wait 5", "key escape", "click RestartButton", "wait 2"));
		Assert.Null(GameObject.Find("Main_menuHUD"));
		Assert.Equal(GameState.GameRunning, Handler.gameState);
		game.Run("click PauseButton");
		Assert.Equal(GameState.GamePaused, Handler.gameState);
		game.Run("click PauseButton", "wait 0.7");
		game.Crash();
		// hideFlag is static and survives scene loads, so it is set here to check that a restart
		// clears it.
		HudManagerScript.hideFlag = true;
		game.Run("wait 1.2", "click RestartScreenButton", "wait 2");
		Assert.False(HudManagerScript.hideFlag);
		Assert.Equal(GameState.GameRunning, Handler.gameState);
		game.Crash();
		// The 1.2 s wait lets the game-over screen appear (it is up by 1.1 s) before its Home
		// button is clicked.
		game.Run("wait 1.2", "click HomeScreenButton", "wait 0.1");
		Assert.NotNull(GameObject.Find("Main_menuHUD"));
	}
}
