// The main scene's online parts: the leaderboard on the game-over screen (GameOverScript) and in the
// menu (GetSetHighscoreScript), the GlobalHighScoreDataScript that both fill, and the house-ad
// banner (a RawImage with HCAnimatedBanner and HideBannerScript). The servers are on the host names
// scores.example and cdn.example, which the setting GAME_HOSTS sends to stubs/ScoreServer.
using UnityEngine;

public static partial class Scenes
{
	const string BannerList = "http://cdn.example/banners.json";

	/// <summary>Builds the leaderboard screens and the banner under the UI root of the main scene,
	/// once the menu's screens exist.</summary>
	static void Online(Transform uiRoot)
	{
		var score = Named("GameManager").GetComponent<ScoreHandler>();

		// The top-five rows: one label set for each screen.
		var data = Make("GlobalHighScore", uiRoot).AddComponent<GlobalHighScoreDataScript>();
		(UILabel[] names, UILabel[] ranks, UILabel[] scores) Rows(Transform board)
		{
			var (names, ranks, scores) = (new UILabel[5], new UILabel[5], new UILabel[5]);
			for (int i = 0; i < 5; i++)
			{
				var row = Make("Row" + (i + 1), board).transform;
				(ranks[i], names[i], scores[i]) = (Label("Rank", row), Label("Name", row), Label("Score", row));
			}
			return (names, ranks, scores);
		}

		// Game over: the name entry, then the board with its loading sprite and new-record label.
		var over = Named("Game_overHUD");
		var overScript = over.AddComponent<GameOverScript>();
		overScript.globalHighScoreDataScript = data;
		overScript.scoreHandler = score;
		overScript.EnterYourNameHUD = Panel("GameOverNameHUD", over.transform);
		overScript.yourname = Label("GameOverNameInput", overScript.EnterYourNameHUD.transform, "Type Here");
		Button("GameOverSubmitButton", overScript.EnterYourNameHUD.transform, over, "OnSubmitButton");
		var overBoard = Panel("GameOverBoardHUD", over.transform, false);
		overScript.GlobalLeaderBoardHUD = overBoard;
		overScript.newRecordLabel = Label("NewRecordLabel", overBoard.transform, "New Record!").gameObject;
		overScript.newRecordLabel.SetActive(false);
		overScript.loadingSprite = data.loadingSprite = Sprite<UISprite>("GameOverLoading", overBoard.transform, "loading").gameObject;
		data.loadingSprite.SetActive(false);
		(data.nameLabels, data.rankLabels, data.scoreLabels) = Rows(overBoard.transform);

		// The menu's leaderboard screen: name entry or board, the connection failure, three buttons.
		var high = Named("HighScoreHUD");
		var highScript = high.AddComponent<GetSetHighscoreScript>();
		highScript.globalHighScoreDataScript = data;
		highScript.scoreHandler = score;
		highScript.MainNenuHUD = Named("Main_menuHUD");
		highScript.OurGangHud = Named("MeCharacterHUD");
		highScript.BoostHud = Named("ShopHUD");
		highScript.EnterYourNameHUD = Panel("HighScoreNameHUD", high.transform, false);
		highScript.playerName = Label("HighScoreNameInput", highScript.EnterYourNameHUD.transform, "Type Here");
		Button("HighScoreSubmitButton", highScript.EnterYourNameHUD.transform, high, "SubButtonClicked");
		var highBoard = Panel("HighScoreBoardHUD", high.transform, false);
		highScript.GlobalLeaderBoardHUD = highBoard;
		highScript.loadingSpriteNew = data.loadingSpriteNew = Sprite<UISprite>("HighScoreLoading", highBoard.transform, "loading").gameObject;
		data.loadingSpriteNew.SetActive(false);
		(data.nameLabels1, data.rankLabels1, data.scoreLabels1) = Rows(highBoard.transform);
		highScript.connectionFailure = Label("ConnectionFailure", high.transform, "Connection failed").gameObject;
		highScript.connectionFailure.SetActive(false);
		Button("HighScoreHomeButton", high.transform, high, "HomeBtnClick");
		Button("HighScoreGangButton", high.transform, high, "OurGangBtnClick");
		Button("HighScoreBoostButton", high.transform, high, "BoostBtnClick");

		// The house-ad banner at the foot of the screen; a click opens its link.
		var banner = Make("HouseAdBanner", uiRoot);
		banner.transform.localPosition = new Vector3(0, -880, 0);
		banner.AddComponent<UnityEngine.UI.RawImage>();
		Set(banner.AddComponent<HCAnimatedBanner>(), "jsonLink", BannerList);
		banner.AddComponent<HideBannerScript>();
		var open = banner.AddComponent<UIButtonMessage>();
		open.functionName = "OpenTransitionURL";
	}
}
