/*
 * Drives the main menu scene through the Game harness and checks what it produces. Each test
 * creates a Game on scene 1 and feeds it scripted commands: click, wait, key, drag and show. The
 * test then asserts on the text transcript that Run returns, on PlayerPrefs, and on live objects.
 * Engine.LoadNow reloads the scene so a test can check which choices persist across a reload.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void DailyBonusIsGivenOncePerDay()
	{
		// No prefs callback is given, yet COINS reads 500 straight away, so the daily bonus has
		// already been credited on this first load.
		using var game = new Game(1);
		Assert.Equal(500, PlayerPrefs.GetInt("COINS"));
		string shown = game.Run("wait 1.2", "show");
		// The bonus token sits at y 417.92 after 1.2 s, carrying the 500-coin label.
		Assert.Contains("DailyCoinsToken: at (0.00, 417.92, 0.00)", shown);
		Assert.Contains("label \"500  Coins  Added\"", shown);
		// After 2.3 s more the token has left that height, and 0.6 s after that it is gone from
		// the scene.
		Assert.DoesNotContain("417.92", game.Run("wait 2.3", "show"));
		Assert.DoesNotContain("DailyCoinsToken", game.Run("wait 0.6", "show"));
		// Reloading the scene does not pay the bonus a second time: no label appears and COINS
		// stays at 500.
		Engine.LoadNow(1);
		Assert.DoesNotContain("Coins  Added", game.Run("wait 1", "show"));
		Assert.Equal(500, PlayerPrefs.GetInt("COINS"));
	}

	[Fact]
	public void SoundButtonMutesEverySourceAndIsRemembered()
	{
		using var game = new Game(1);
		// Sound is turned off before Play, so the transcript of the run start must contain no
		// "Sound " lines at all.
		string off = game.Run("click SoundButton", "show", "click PlayButton", "show", "wait 0.5");
		Assert.Equal("off", PlayerPrefs.GetString("sound"));
		Assert.Contains("Main_menuHUD/SoundButton/Background: sprite btns_sound_off", off);
		Assert.Contains("PauseSoundButton/Background: sprite soundoff_pause", off);
		Assert.DoesNotContain("Sound ", off);
		// After a reload the menu rebuilds the off sprite from the stored "sound" pref.
		Engine.LoadNow(1);
		Assert.Contains("sprite btns_sound_off", game.Run("wait 0.1", "show"));
		// Clicking once more turns sound back on, and the run start plays sounds again.
		string on = game.Run("click SoundButton", "click PlayButton", "wait 0.5");
		Assert.Equal("on", PlayerPrefs.GetString("sound"));
		Assert.Contains("Sound ", on);
	}

	[Fact]
	public void SettingsAndShareGridsToggleEachOnItsOwn()
	{
		using var game = new Game(1);
		// An open grid rests at y 30; a closed one returns to y -137.10 after 0.6 s.
		string up = game.Run("click SettingsButton", "wait 0.6", "show");
		Assert.Contains("Main_menuHUD/SettingsGrid: at (0.00, 30.00, 0.00)", up);
		Assert.Contains("Main_menuHUD/SettingsBgGrid: at (0.00, 30.00, 0.00)", up);
		Assert.Contains("Main_menuHUD/SettingsGrid: at (0.00, -137.10, 0.00)", game.Run("click SettingsButton", "wait 0.6", "show"));
		string share = game.Run("click ShareMenuButton", "wait 0.6", "show");
		Assert.Contains("Main_menuHUD/ShareGrid: at (0.00, 30.00, 0.00)", share);
		Assert.Contains("Main_menuHUD/ShareBgGrid: at (0.00, 30.00, 0.00)", share);
		// Opening share while settings is closed, then reopening settings, leaves both grids up,
		// so neither toggle closes the other.
		string both = game.Run("click SettingsButton", "wait 0.6", "show");
		Assert.Contains("Main_menuHUD/SettingsGrid: at (0.00, 30.00, 0.00)", both);
		Assert.Contains("Main_menuHUD/ShareGrid: at (0.00, 30.00, 0.00)", both);
	}

	[Fact]
	public void RateLogsAndOpensTheStorePage()
	{
		using var game = new Game(1);
		// A single click both logs the rate event and opens the store link.
		string rate = game.Run("click RateButton");
		Assert.Contains("Flurry: event \"Rate this app Button Clicked\"", rate);
		Assert.Contains("OpenURL market://details?id=com.examplestudio.zombierun", rate);
	}

	[Fact]
	public void EscapeQuitsOnlyOnceReadyAndWithTheSensitivityPanelClosed()
	{
		using var game = new Game(1);
		// The back key is ready a second after the menu shows.
		Assert.DoesNotContain("Application.Quit", game.Run("key escape"));
		// The escape pressed with the sensitivity panel open does not quit either. The next escape
		// is the one that quits and ends the analytics session.
		Assert.DoesNotContain("Application.Quit", game.Run("wait 1", "click TouchButton", "key escape"));
		Assert.False(Engine.QuitRequested);
		string quit = game.Run("key escape");
		Assert.Contains("Flurry: session end", quit);
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TouchSensitivityStoresTheChoiceAndSmallPanelsOpenAndClose()
	{
		using var game = new Game(1);
		// Without a stored choice, the high tick is shown.
		Assert.Contains("HighTick: sprite box-with-arrow", game.Run("click TouchButton", "show"));
		// Low stores Touch = 1 and moves the tick; High stores 0.
		string low = game.Run("click LowButton", "show");
		Assert.Equal(1, PlayerPrefs.GetInt("Touch"));
		Assert.Contains("LowTick: sprite box-with-arrow", low);
		Assert.Contains("HighTick: sprite blank", low);
		game.Run("click HighButton");
		Assert.Equal(0, PlayerPrefs.GetInt("Touch"));
		Assert.DoesNotContain("TouchSelectionHUD", game.Run("click TouchHomeButton", "show"));
		Assert.Contains("InfoPanel", game.Run("click InfoButton", "show"));
		Assert.DoesNotContain("InfoPanel", game.Run("click InfoCloseButton", "show"));
		// HighScoreButton replaces the main menu entirely.
		Assert.DoesNotContain("Main_menuHUD", game.Run("click HighScoreButton", "show"));
	}

	[Fact]
	public void HowToPagesStepAndStopAtTheEnds()
	{
		using var game = new Game(1);
		// Back on the first page stays at page 0 rather than wrapping.
		game.Run("click InfoButton", "click BackPageButton");
		Assert.Contains("HowToImage0: sprite", game.Run("show"));
		// Six Next clicks over pages 0–4 stop at page 4, and only the current page's image object
		// exists.
		for (int i = 0; i < 6; i++) game.Run("click NextPageButton");
		string last = game.Run("show");
		Assert.Contains("HowToImage4: sprite", last);
		Assert.DoesNotContain("HowToImage3", last);
		Assert.Contains("HowToImage3: sprite", game.Run("click BackPageButton", "show"));
		// The attack image animates by itself: a second later it shows frame attack_1.
		Assert.Contains("AttackImage1: sprite attack_1", game.Run("wait 1", "show"));
	}

	[Fact]
	public void LoaderFadeAndHardModeButtonLoadTheirScenes()
	{
		// The loader scene is opened by name. It loads templeRun after 1.1 s; the FadeIn object
		// exists 2.6 s in and is destroyed by 2.8 s.
		using var game = new Game("loader");
		Assert.Contains("Scene templeRun loaded", game.Run("wait 1.1"));
		game.Run("wait 1.5");
		Assert.NotNull(GameObject.Find("FadeIn"));
		game.Run("wait 0.2");
		Assert.Null(GameObject.Find("FadeIn"));
		// The hard-mode scene loads between 3.2 and 3.5 s after the click.
		Assert.DoesNotContain("Scene hardMode loaded", game.Run("click HardModeButton", "wait 3.2"));
		Assert.Contains("Scene hardMode loaded", game.Run("wait 0.3"));
	}
}
