/*
 * Scene 0 shows the splash logo, switches to the title texture by 1.2 s and, about a second later,
 * loads templeRun.
 */
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashShowsBothTexturesThenLoadsTheGame()
	{
		using var game = new Game(0);
		Assert.Contains("splashGo: texture splash_logo", game.Run("show"));
		Assert.Contains("splashGo: texture splash_title", game.Run("wait 1.2", "show"));
		string after = game.Run("wait 1", "show");
		Assert.Contains("Scene templeRun loaded", after);
		Assert.Contains("Screen: scene templeRun", after);
	}
}
