/*
 * Drives the main menu's shop, in-app coin screen and character screen through Game's scripted
 * commands. It then checks the text that "show" dumps, the analytics events and the saved
 * PlayerPrefs. Each test seeds prefs before scene 1 loads, so the coin totals shown include the
 * daily 500 added on load. Button clicks move between HUDs, and several checks read static flags
 * that the HUD scripts share.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ShopTests
{

	[Fact]
	public void UpgradesTakeTheLevelsPriceAndFacebookPaysOnce()
	{
		// 11000 coins and the daily 500; shield at level 4, sprint at 1.
		using var game = new Game(1, prefs: () => { PlayerPrefs.SetInt("COINS", 11000); PlayerPrefs.SetInt("ShieldLevel", 4); PlayerPrefs.SetInt("SprintLevel", 1); });
		// The banner's y is read before the shop opens, so the 150-unit lift can be checked
		// afterwards.
		var banner = ((HideBannerScript)Object.FindObjectsOfType(typeof(HideBannerScript))[0]).transform;
		float y = banner.position.y;
		string shop = game.Run("click ShopButton", "show");
		Assert.True(HudManagerScript.hideFlag);
		Assert.Equal(y + 150, banner.position.y);
		Assert.Contains("ShopHUD/ShopCoinsText: text \"11500\"", shop);
		// Four of five shield levels bought gives the bar 4/5 = 0.80.
		Assert.Contains("ShieldBar: slider 0.80", shop);
		Assert.Contains("ShieldPriceText: text \"10000\"", shop);
		Assert.Contains("MagnetPriceText: text \"500\"", shop);
		Assert.Contains("BoostPriceText: text \"1500\"", shop);
		// The shield at level 4 costs 10000 and boost at level 1 costs 1500, so 11500 coins drop
		// to exactly 0.
		string bought = game.Run("click BuyShieldButton", "click BuyBoostButton", "show");
		Assert.Contains("Flurry: event \"Shield purchased\" {Shield purchased=5}", bought);
		Assert.Contains("Flurry: event \"Boost purchased\" {Boost purchased=2}", bought);
		Assert.Contains("ShieldBar: slider 1.00", bought);
		// At level 5 the shield is full, so its price text is blank, not a next price.
		Assert.Contains("ShieldPriceText: text \"\"", bought);
		Assert.Contains("BoostPriceText: text \"3000\"", bought);
		Assert.Contains("ShopCoinsText: text \"0\"", bought);
		// Buying boost raises SprintLevel to 2 and leaves magnet untouched. NinthMissionCoin sums
		// the coins spent: 10000 + 1500 = 11500.
		Assert.Equal((0, 2, 0, 11500), (PlayerPrefs.GetInt("COINS"), PlayerPrefs.GetInt("SprintLevel"), PlayerPrefs.GetInt("MagnetLevel"), PlayerPrefs.GetInt("NinthMissionCoin")));
		// Two clicks give one opened page and one 1000-coin reward; the second click only meets
		// the "Already a Fan" state.
		string fan = game.Run("click LikeFacebookButton", "click LikeFacebookButton", "show");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(fan, "OpenURL https://www.facebook.com/examplestudio"));
		Assert.Contains("LikeFacebookText: text \"Already a Fan\"", fan);
		Assert.Equal(1000, PlayerPrefs.GetInt("COINS"));
		game.Run("click ShopInAppButton");
		Assert.True(Named("InAppPurchaseHUD").activeSelf);
		// Back from the in-app screen returns to the shop, whose Gang button opens the character
		// screen.
		game.Run("click InAppBoostButton", "click ShopGangButton");
		Assert.True(Named("MeCharacterHUD").activeSelf);
		game.Run("click MeInAppButton", "click InAppBoostButton", "click ShopHomeButton");
		// Leaving by the home button clears hideFlag, which opening the shop set.
		Assert.False(HudManagerScript.hideFlag);
		Assert.True(Named("Main_menuHUD").activeSelf);
		// Escape from the shop also returns to the main menu.
		game.Run("click ShopButton", "key escape");
		Assert.True(Named("Main_menuHUD").activeSelf && !Named("ShopHUD").activeSelf);
	}

	[Fact]
	public void CoinScreensShowTheTotalAndSwitchPanels()
	{
		using var game = new Game(1, prefs: () => PlayerPrefs.SetInt("COINS", 1500));
		// 1500 saved coins plus the daily 500 show as 2000 on the in-app screen.
		Assert.Contains("InAppPurchaseHUD/InAppCoinLabel: label \"2000\"", game.Run("click ShopButton", "click ShopInAppButton", "show"));
		PlayerPrefs.SetInt("COINS", 3000);
		// Coins changed after load appear on reopening, with no second daily 500 added.
		Assert.Contains("InAppCoinLabel: label \"3000\"", game.Run("click InAppBoostButton", "click ShopInAppButton", "show"));
		game.Run("click InAppLeaderboardButton");
		Assert.True(Named("HighScoreHUD").activeSelf && !Named("InAppPurchaseHUD").activeSelf);
		// Short of the price, a purchase opens the not-enough-coins panel and changes nothing.
		PlayerPrefs.SetInt("COINS", 400);
		// Reloading scene 1 with 400 coins leaves the player below the magnet's 500 price.
		Engine.LoadNow(1);
		game.Run("wait 0.1", "click ShopButton", "click BuyMagnetButton");
		var notEnough = Named("NotEnoughCoinsHUD");
		Assert.True(notEnough.activeSelf);
		// A refused purchase leaves coins, magnet level and the spent-coins tally unchanged.
		Assert.Equal((400, 0, 0), (PlayerPrefs.GetInt("COINS"), PlayerPrefs.GetInt("MagnetLevel"), PlayerPrefs.GetInt("NinthMissionCoin")));
		game.Run("click GetCoinsCancelButton");
		Assert.False(notEnough.activeSelf);
		// Escape closes only the not-enough panel and leaves the shop open.
		game.Run("click BuyMagnetButton", "key escape");
		Assert.True(Named("ShopHUD").activeSelf && !notEnough.activeSelf);
		// Get Coins leads from the panel to the in-app screen, which still shows the 400 held.
		Assert.Contains("InAppCoinLabel: label \"400\"", game.Run("click BuyMagnetButton", "click GetCoinsButton", "show"));
		Assert.True(Named("InAppPurchaseHUD").activeSelf && !Named("ShopHUD").activeSelf && !notEnough.activeSelf);
	}

	[Fact]
	public void CharacterSelectWorksOnTheCentredCardAndTheRunLogsIt()
	{
		// ME 2 is the selected character; Hong is not bought by the seed.
		using var game = new Game(1, prefs: () => { PlayerPrefs.SetInt("COINS", 1500); PlayerPrefs.SetInt("ME", 2); });
		string me = game.Run("click MeButton", "wait 0.1", "show");
		Assert.Contains("MeCharacterHUD/MeCoinLabel: label \"2000\"", me);
		Assert.Contains("Item3/OliviaTick: sprite box-with-arrow", me);
		Assert.Contains("Item1/HongBuyButton/Background: sprite Select_button", me);
		// Hong is stored as purchased without the test setting it, so that character is owned from
		// the start.
		Assert.Equal("purchased", PlayerPrefs.GetString("purchaseHong"));
		var carousel = GameObject.Find("CharacterCarousel").GetComponent<UICenterOnChild>();
		Transform Card(string name) => carousel.transform.Find(name);
		// The centred card is full size and the others are half size.
		Assert.Equal((0.5f, 1f), (Card("Item1").localScale.x, Card("Item2").localScale.x));
		// Hong's card is not centred, so its button changes nothing.
		game.Run("click HongBuyButton");
		Assert.Equal(2, PlayerPrefs.GetInt("ME"));
		carousel.CenterOn(Card("Item1"));
		game.Run("wait 0.1");
		// 2 units a second along the scale's diagonal, (0.5, 0.5) to (1, 1).
		Assert.Equal(0.5f + 2f * 6 / 60 / System.MathF.Sqrt(2), Card("Item1").localScale.x, 3);
		game.Run("wait 0.3");
		// After 0.4 s in all both cards have settled: Item1 at full size and Item2 back at half.
		Assert.Equal((1f, 0.5f), (Card("Item1").localScale.x, Card("Item2").localScale.x));
		string hong = game.Run("click HongBuyButton", "show");
		// With Hong centred the same click selects it: ME becomes 1 and the tick moves from Olivia
		// to Hong.
		Assert.Equal(1, PlayerPrefs.GetInt("ME"));
		Assert.Contains("Item1/HongTick: sprite box-with-arrow", hong);
		Assert.Contains("Item3/OliviaTick: sprite blank", hong);
		Assert.Contains("Scene templeRun loaded", game.Run("click MeHomeButton"));
		// The chosen character is named in the event logged when play starts.
		Assert.Contains("Flurry: event \"User Played With HONG\"", game.Run("wait 0.1", "click PlayButton"));
		Engine.LoadNow(1);
		game.Run("wait 0.1", "click MeButton");
		// Escape from the character screen also reloads the run scene.
		Assert.Contains("Scene templeRun loaded", game.Run("key escape"));
	}
}
