/*
 * Covers the start of a run and steering it by swipes or keys. Each test starts a returning
 * player's game, presses Play and advances time. It then checks Handler state, the runner's
 * position, the lane and the animation clip.
 */
using UnityEngine;
using Xunit;
using static Game;

public class RunTests
{

	[Fact]
	public void PlayRunsTheTitleInThenTheRunStarts()
	{
		using var game = new Game(1, prefs: Game.Returning());
		// Play logs the chosen character, plays the roar and shows the title image, while the
		// gameplay HUD replaces the menu.
		string start = game.Run("click PlayButton", "wait 0.5", "show");
		Assert.Contains("Flurry: event \"User Played With JOSEPH\"", start);
		Assert.Contains("Sound dragon_roar", start);
		Assert.Contains("TitleImageObs: sprite title_run", start);
		Assert.DoesNotContain("Main_menuHUD", start);
		Assert.Contains("Game_playHUD/ScoreText", start);
		var state = Handler;
		// The state is GameReady at 1.5 s, with the title gone, and GameRunning by 1.8 s.
		game.Run("wait 1");
		Assert.Equal(GameState.GameReady, state.gameState);
		Assert.Null(GameObject.Find("TitleImageObs"));
		game.Run("wait 0.3");
		Assert.Equal(GameState.GameRunning, state.gameState);
		Assert.False(Runner.GetComponent<TitleAnimeEvent>().enabled);
		float z = Runner.position.z;
		string running = game.Run("wait 2", "show");
		// The runner covers more than 100 units in 2 s, with the chaser 10–70 units behind.
		Assert.True(Runner.position.z > z + 100);
		Assert.Contains("camera at (0.0, 12.0,", running);
		var chaser = Chaser.transform.position;
		Assert.InRange(Runner.position.z - chaser.z, 10, 70);
		Assert.DoesNotContain("ScoreText: text \"0\"", running);
	}

	[Fact]
	public void SwipesChangeLanesJumpAndRoll()
	{
		using var game = new Game(1, prefs: Game.Returning(1));
		game.Run("click PlayButton", "wait 2");
		// The mouse's drag must be longer than about 27 pixels.
		game.Run("drag 500 900 527 900", "wait 0.4");
		Assert.Equal(1, Movement.playerLane);
		Assert.Contains("Sound right_move", game.Run("drag 500 900 528 900", "wait 0.4"));
		Assert.Equal(2, Movement.playerLane);
		Assert.InRange(Runner.position.x, 5.3f, 5.6f);
		// From lane 2 (x about 5.5), a further right swipe is ignored silently.
		Assert.DoesNotContain("Sound", game.Run("drag 500 900 700 900", "wait 0.4"));
		Assert.Equal(2, Movement.playerLane);
		Assert.Contains("Sound left_move", game.Run("drag 700 900 500 900", "wait 0.4"));
		Assert.Equal(1, Movement.playerLane);
		Assert.Contains("Sound jump", game.Run("drag 500 900 500 1100", "wait 0.3"));
		Assert.True(Runner.position.y > 3);
		Assert.Equal("jump", Clip);
		Assert.True(Movement.isJumping);
		game.Run("wait 0.6");
		// After the jump the runner is back at y 1.
		Assert.Equal(1f, Runner.position.y, 1);
		Assert.False(Movement.isJumping);
		Assert.Contains("Sound jump", game.Run("key space"));
		game.Run("wait 1", "drag 500 900 500 700", "wait 0.1");
		// A downward swipe plays either the roll or the kick clip.
		Assert.Contains(Clip, new[] { "roll", "kick" });

		// High sensitivity, chosen on the menu, steers by touches, and 8 pixels are enough.
		game.Run("click PauseButton", "click HomeButton", "wait 0.1", "click TouchButton", "click HighButton", "click TouchHomeButton", "click PlayButton", "wait 2");
		game.Run("drag 500 900 507 900", "wait 0.4");
		Assert.Equal(1, Movement.playerLane);
		game.Run("drag 500 900 508 900", "wait 0.4");
		Assert.Equal(2, Movement.playerLane);
	}
}
