// The main scene's shop (ShopStoreScript: power-up upgrades), the coin screens (the in-app panel
// with PurchaseItemScript and InappEventListenerScript, the not-enough-coins panel with
// GetCoinsScript), character select (CharacterSelection with a UICenterOnChild carousel of
// ScaleCenterChild cards) and sharing (ShareButton on the game-over screen, SherePlugins in the
// menu's share grid), with the names, children and serialized fields those scripts read.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Builds the shop, the coin screens, character select and the share buttons under
	/// the UI root; called by Hud once the menu and the run's screens exist.</summary>
	static void Shop(HudManagerScript hud, ScoreHandler score, VirtualStoreScript store)
	{
		var r = hud.transform;
		var menu = hud.Main_menuHUD;
		var leaderboard = Named("HighScoreHUD");

		// The runner's model is a serialized field: PlayerMovement assigns it itself only for Joseph.
		Named("Main Player").GetComponent<PlayerMovement>()._character = Named("FoxyGirl_Static").transform;

		// The coin screens: the in-app panel (no purchase is made) and the not-enough-coins panel.
		var inApp = Panel("InAppPurchaseHUD", r, false);
		inApp.AddComponent<InappEventListenerScript>();
		var purchase = inApp.AddComponent<PurchaseItemScript>();
		purchase.scoreManagerScript = score;
		purchase.BoostHud = hud.ShopHUD;
		purchase.MainLeaderBoardHud = leaderboard;
		purchase.InAppPurchaseHud = inApp;
		purchase.Main_menuHUD = menu;
		purchase.TotalCoinLabel = Label("InAppCoinLabel", inApp.transform);
		purchase.clickManagerScript = hud;
		Button("InAppHomeButton", inApp.transform, inApp, "HomeBtnClick");
		Button("InAppBoostButton", inApp.transform, inApp, "BoostBtnClick");
		Button("InAppLeaderboardButton", inApp.transform, inApp, "LeaderboardBtnClick");

		var notEnough = Panel("NotEnoughCoinsHUD", r, false);
		var getCoins = notEnough.AddComponent<GetCoinsScript>();
		getCoins.InAppPurchaseHud = inApp;
		getCoins.BoostHud = hud.ShopHUD;
		getCoins.characterHud = hud.MeCharacterHUD;
		Label("NotEnoughCoinsLabel", notEnough.transform, "Not enough coins");
		Button("GetCoinsButton", notEnough.transform, notEnough, "GetCoinsClick");
		Button("GetCoinsCancelButton", notEnough.transform, notEnough, "CancelBtnClick");

		// The shop: the coin total, and for each power-up a price, a level bar and a buy button.
		var shop = hud.ShopHUD.transform;
		var shopScript = shop.gameObject.AddComponent<ShopStoreScript>();
		shopScript.InAppGameObj = inApp;
		shopScript.ourGangHud = hud.MeCharacterHUD;
		shopScript.NotEnoughCoinsHud = notEnough;
		store.NotEnoughCoinsHud = notEnough;
		shopScript.TotalUserCoins = Text("ShopCoinsText", shop);
		shopScript.MainMenuHUD = menu;
		shopScript.ShopHUD = hud.ShopHUD;
		shopScript.purchaseValue = store;
		shopScript.scoreScript = score;
		shopScript.clickManagerScript = hud;
		TextMesh Upgrade(string kind, string deduct, out GameObject bar)
		{
			bar = Widget<UISlider>(kind + "Bar", shop).gameObject;
			bar.GetComponent<UISlider>().sliderValue = 0;
			Button("Buy" + kind + "Button", shop, shop.gameObject, deduct);
			return Text(kind + "PriceText", shop);
		}
		shopScript.MagnetScoreLabel = Upgrade("Magnet", "DeductCoinsForMagnet", out shopScript._progressbarMagnet);
		shopScript.ShieldScoreLabel = Upgrade("Shield", "DeductCoinsForShield", out shopScript._progressbarShield);
		shopScript.BoostScoreLabel = Upgrade("Boost", "DeductCoinsForBoost", out shopScript._progressbarBoost);
		shopScript.CoinDoublerScoreLabel = Upgrade("CoinDoubler", "DeductCoinsForCoindoubler", out shopScript._progressbarCoindoubler);
		shopScript.MultiplyerScoreLabel = Upgrade("Multiplier", "DeductCoinsForMultiplyer", out shopScript._progressbarMultiplyer);
		shopScript.Facebook_button = Button("LikeFacebookButton", shop, shop.gameObject, "LikeFacebookClick");
		shopScript.Facebooklabel = Text("LikeFacebookText", shopScript.Facebook_button.transform, "Like us: +1000");
		Button("ShopHomeButton", shop, shop.gameObject, "HomeButtonClick");
		Button("ShopInAppButton", shop, shop.gameObject, "InAppBtnClick");
		Button("ShopGangButton", shop, shop.gameObject, "OurGangClick");

		// Character select: a carousel of three cards, Hong, Joseph (centred first) and Olivia.
		var me = hud.MeCharacterHUD.transform;
		var select = me.gameObject.AddComponent<CharacterSelection>();
		select.NotEnoughCoinsHud = notEnough;
		select.scoreManagerScript = score;
		select.InAppHud = inApp;
		select.LeaderBoardHud = leaderboard;
		select.Main_menuHUD = menu;
		select.CharacterHUD = me.gameObject;
		select.TotalCoinLabel = Label("MeCoinLabel", me);
		var carousel = Make("CharacterCarousel", me).AddComponent<UICenterOnChild>();
		select.CenterChild = carousel.gameObject;
		Transform Card(string item, string who)
		{
			var card = Sprite<UISprite>(item, carousel.transform, "card_" + who.ToLower()).gameObject;
			card.AddComponent<ScaleCenterChild>().centerOnChildGameobject = carousel;
			return card.transform;
		}
		GameObject SelectButton(string name, Transform card, string function, string sprite)
		{
			var b = Button(name, card, me.gameObject, function);
			Sprite<UISlicedSprite>("Background", b.transform, sprite);
			return b;
		}
		var hong = Card("Item1", "Hong");
		var joseph = Card("Item2", "Joseph");
		var olivia = Card("Item3", "Olivia");
		select.CenterObjectArray = new[] { hong.gameObject, joseph.gameObject, olivia.gameObject };
		select.HongSelectedImage = Sprite<UISprite>("HongTick", hong, "blank");
		select.JosphSelectedImage = Sprite<UISprite>("JosephTick", joseph, "blank");
		select.OliviaSelectedImage = Sprite<UISprite>("OliviaTick", olivia, "blank");
		select.HongCoinImg = Sprite<UISprite>("HongCoinImg", hong, "coin").gameObject;
		select.OliviaCoinImg = Sprite<UISprite>("OliviaCoinImg", olivia, "coin").gameObject;
		select.HongCoinLabel = Label("HongCoinLabel", hong, "7000");
		select.OliviaCoinLabel = Label("OliviaCoinLabel", olivia, "7000");
		select.HongBuyButton = SelectButton("HongBuyButton", hong, "SelectHongCharacter", "Buy_button");
		SelectButton("JosephSelectButton", joseph, "SelectJosphCharacter", "Select_button");
		select.OliviaBuyButton = SelectButton("OliviaBuyButton", olivia, "SelectOliviaCharacter", "Buy_button");
		Button("MeHomeButton", me, me.gameObject, "HomeBtnClick");
		Button("MeBackButton", me, hud.gameObject, "BackButtonOnMeHUDClick");
		Button("MeLeaderboardButton", me, me.gameObject, "LeaderBoardBtnClick");
		Button("MeInAppButton", me, me.gameObject, "InAppBtnClick");

		// Sharing after a run: ShareButton on the game-over screen slides its three buttons out from
		// 190 above itself; the backdrop it shows closes them.
		var over = hud.Game_overHUD.transform;
		var shareObj = Button("ShareButton", over, null, "ShareCall");
		shareObj.transform.localPosition = new Vector3(0, -300, 0);
		var share = shareObj.AddComponent<ShareButton>();
		var bg = Sprite<UISprite>("ShareBg", over, "share_bg").gameObject;
		bg.AddComponent<UIButtonMessage>().target = shareObj;
		bg.GetComponent<UIButtonMessage>().functionName = "Shareclose";
		bg.SetActive(false);
		Set(share, "Bg", bg);
		Transform ShareTo(string name, string function)
		{
			var b = Panel(name, over, false);
			var m = b.AddComponent<UIButtonMessage>();
			m.target = shareObj;
			m.functionName = function;
			b.transform.localPosition = shareObj.transform.localPosition + new Vector3(0, 190, 0);
			Make("Background", b.transform).AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
			return b.transform;
		}
		share.twitterTo = new Vector3(-150, -200, 0);
		share.facebookTo = new Vector3(0, -200, 0);
		share.LINETo = new Vector3(150, -200, 0);
		share.twitterButton = ShareTo("ShareTwitterButton", "ShareTwitter");
		share.facebookButton = ShareTo("ShareFacebookButton", "ShareFacebook");
		share.LINEButton = ShareTo("ShareLINEButton", "ShareLINE");
		share.menu = over.Find("HomeScreenButton").gameObject.AddComponent<BoxCollider2D>();
		share.retry = over.Find("RestartScreenButton").gameObject.AddComponent<BoxCollider2D>();
		share.shareTexture = Blank("share_image");

		// Sharing from the menu's share grid: SherePlugins acts on its object's name.
		foreach (var name in new[] { "share_line", "share_twitter", "share_facebook" })
			Make(name, hud.ShareGrid.transform).AddComponent<SherePlugins>();
	}
}
