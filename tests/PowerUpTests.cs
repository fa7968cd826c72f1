/*
 * Checks coin counting, multipliers and power-ups during a run. Running starts a returning
 * player's game with a chosen MISSION, presses Play and waits 2 s so the run is under way. Each
 * check hands a pooled coin or power-up to Ahead, waits for the pickup, and then reads Score,
 * Handler and the HUD transcript.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PowerUpTests
{

	static Game Running(int mission = 0)
	{
		var game = new Game(1, prefs: () => { Game.Returning()(); PlayerPrefs.SetInt("MISSION", mission); });
		game.Run("click PlayButton", "wait 2");
		return game;
	}

	[Fact]
	public void CoinsAndDistanceCountAsTheSlotsSay()
	{
		// Mission 1 already gives a 2x multiplier.
		using var game = Running(mission: 1);
		var coin = Ahead(Pool._coinPool.First(c => !c.activeSelf));
		string first = game.Run("wait 0.3", "show");
		Assert.False(coin.activeSelf);
		Assert.Equal(1, Score.coins);
		Assert.Contains("Sound coin", first);
		Assert.Contains("CoinText: text \"1\"", first);
		Assert.Contains("MultiplierText: text \"2x\"", first);
		// Power-up 3 doubles coins, so the next coin adds 2 and the total reaches 3.
		Ahead(Pool._powerUpsPoolArr[3]);
		game.Run("wait 0.3");
		Ahead(Pool._coinPool.First(c => !c.activeSelf));
		game.Run("wait 0.3");
		Assert.Equal(3, Score.coins);
		int d = Score.distance;
		game.Run("wait 0.5");
		// With 2x, half a second adds 30 × 2 = 60 distance.
		Assert.Equal(30 * 2, Score.distance - d);

		// The score doubler counts in the first slot, once the coin doubler has run out.
		game.Run("wait 7");
		// Power-up 2 raises the score multiplier to 4x. Half a second then adds 120, less up to 2
		// that frame timing can drop.
		Ahead(Pool._powerUpsPoolArr[2]);
		Assert.Contains("MultiplierText: text \"4x\"", game.Run("wait 0.3", "show"));
		d = Score.distance;
		game.Run("wait 0.5");
		Assert.InRange(Score.distance - d, 30 * 4 - 2, 30 * 4);

		// A coin pattern's coins in the runner's lane are taken, and the passed pattern is hidden.
		int coins = Score.coins;
		// Passed the 30 argument, Ahead places a whole coin pattern.
		var pattern = Ahead(Pool.coinPatternArr[0], 30);
		game.Run("wait 1");
		Assert.True(Score.coins > coins);
		Assert.False(pattern.activeSelf);
	}

	[Fact]
	public void PowerUpsFillTwoSlotsDrainAndEnd()
	{
		using var game = Running();
		var kinds = Pool._powerUpsPoolArr;
		Ahead(kinds[1]);
		string magnet = game.Run("wait 0.3", "show");
		Assert.Contains("Sound power_up", magnet);
		Assert.Contains("PowerIcon: sprite icon_magnet", magnet);
		Assert.Contains("PowerBar: slider 1.00", magnet);
		Assert.True(GameObject.Find("Mag").activeSelf);
		Assert.Contains("PowerUpEffect", game.Run("show"));
		// The magnet bar falls from 1.00 to 0.86 in one second, close to 1 − 1/7, a roughly
		// seven-second power.
		Assert.Contains("PowerBar: slider 0.86", game.Run("wait 1", "show"));
		Assert.DoesNotContain("PowerUpEffect", game.Run("show"));

		var coin = Ahead(Pool._coinPool.First(c => !c.activeSelf), 15);
		// With the magnet on, a coin one lane over (5.5 units) is still collected.
		coin.transform.position += Runner.right * 5.5f;
		game.Run("wait 0.4");
		Assert.Equal(1, Score.coins);

		Ahead(kinds[0]);
		string shield = game.Run("wait 0.3", "show");
		Assert.Contains("SecondPowerIcon: sprite icon_shield", shield);
		Assert.Equal(PlayerState.Invincible, Handler.playerStateTwo);
		Assert.True(Runner.Find("shield_power").gameObject.activeSelf);
		// With both slots full, a third power-up plays no sound and leaves the first slot as
		// Magnetron.
		Ahead(kinds[2]);
		Assert.DoesNotContain("Sound power_up", game.Run("wait 0.3"));
		Assert.Equal(PlayerState.Magnetron, Handler.playerState);
		// Another magnet refills the bar to 1.00.
		Ahead(kinds[1]);
		Assert.Contains("PowerBar: slider 1.00", game.Run("wait 0.3", "show"));
		game.Run("wait 7");
		Assert.Equal(PlayerState.Ordinary, Handler.playerState);
		Assert.Equal(PlayerState.Ordinary, Handler.playerStateTwo);
		Assert.DoesNotContain("PowerIcon", game.Run("show"));
		Assert.False(Runner.Find("shield_power").gameObject.activeSelf);

		float speed = Handler.playerSpeed;
		Ahead(kinds[4]);
		game.Run("wait 0.3");
		// Power-up 4 sets speed to 70 and spins the tornado; after 7 s the earlier speed returns.
		Assert.Equal(70, Handler.playerSpeed);
		Assert.True(Runner.Find("tornedo").gameObject.activeSelf);
		float turn = Runner.Find("tornedo").eulerAngles.z;
		game.Run("wait 0.1");
		Assert.NotEqual(turn, Runner.Find("tornedo").eulerAngles.z);
		game.Run("wait 7");
		Assert.Equal(speed, Handler.playerSpeed);

		Ahead(kinds[3]);
		game.Run("wait 0.3");
		// A crash during a power-up clears the power icons.
		game.Crash();
		Assert.DoesNotContain("PowerIcon", game.Run("wait 1", "show"));
	}
}
