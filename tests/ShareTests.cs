/*
 * Checks the share controls: the game-over share menu and the standalone share objects. The first
 * test collects one coin, crashes, and then opens and closes the share menu. Along the way it
 * checks the slide, the fade, the backdrop and each service's message, which carries the run's
 * coin count from ShareButton.coinNum.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShareTests
{
	/// <summary>
	/// The store link that each share message is expected to end with.
	/// </summary>
	const string Store = "https://play.google.com/store/apps/details?id=com.example.ririmori&hl=ja";

	[Fact]
	public void ShareButtonSlidesItsButtonsAndSharesTheRunsCoins()
	{
		using var game = new Game(1, prefs: Game.Returning());
		game.Run("click PlayButton", "wait 2");
		Game.Ahead(Game.Pool._coinPool.First(c => !c.activeSelf));
		game.Run("wait 0.3");
		// coinNum holds the count as text: one coin gives "1".
		Assert.Equal("1", ShareButton.coinNum);
		game.Crash();
		game.Run("wait 1.1");
		var share = ShareButton.Instance;
		var twitter = share.twitterButton;
		Color Alpha() => twitter.Find("Background").GetComponent<SpriteRenderer>().color;
		Assert.False(twitter.gameObject.activeSelf);
		// Before the first click, the twitter button is hidden 190 units above the share button.
		Assert.Equal(share.transform.localPosition + new Vector3(0, 190, 0), twitter.localPosition);
		game.Run("click ShareButton", "wait 0.1");
		// 0.1 s into the slide its alpha is halfway, and by 0.3 s it is fully opaque.
		Assert.InRange(Alpha().a, 0.4f, 0.6f);
		game.Run("wait 0.2");
		// The slide ends on its last frame before 0.2 s: at To, or within one frame's step of it.
		Assert.True((twitter.localPosition - share.twitterTo).magnitude < 15);
		Assert.Equal(1, Alpha().a);
		Assert.NotNull(GameObject.Find("ShareBg"));

		string shared = game.Run("click ShareTwitterButton", "click ShareLINEButton", "click ShareFacebookButton");
		Assert.Contains("Twitter share: 薬草を1個集めたよ！ あなたはどこまで集められる？\\n" + Store + " #game [image share_image]", shared);
		Assert.Contains("OpenURL http://line.me/R/msg/text/?%E8%96%AC%E8%8D%89%E3%82%921%E5%80%8B%E9%9B%86%E3%82%81%E3%81%9F%E3%82%88%EF%BC%81%20", shared);
		Assert.Contains("%0A" + Store, shared);
		Assert.Contains("Facebook: feed story \"迷いのリリーと森の番人\" - \"薬草を1個集めたよ！ あなたはどこまで集められる？\" link " + Store, shared);

		// Closing removes the backdrop at once; the buttons disappear when the slide ends.
		game.Run("click ShareButton", "wait 0.1");
		Assert.InRange(Alpha().a, 0.4f, 0.6f);
		Assert.Null(GameObject.Find("ShareBg"));
		game.Run("wait 0.2");
		Assert.Null(GameObject.Find("ShareTwitterButton"));
		// A call while they move is ignored; Shareclose (the backdrop) toggles anyway.
		game.Run("click ShareButton", "click ShareButton", "wait 0.3");
		Assert.NotNull(GameObject.Find("ShareTwitterButton"));
		// Clicking the backdrop closes the menu even mid-slide.
		game.Run("click ShareButton", "click ShareBg", "wait 0.3");
		Assert.Null(GameObject.Find("ShareTwitterButton"));
	}

	[Fact]
	public void SherePluginsActOnTheirObjectsName()
	{
		using var game = new Game(1);
		string message = "Animal Fantasista!  まで進んだよ！キミはどこまでドリブルできる？目指せ！ファンタジスタ！https://play.google.com/store/apps/details?id=com.lanrovik.AnimalFantasista&hl=ja";
		Assert.Contains("OpenURL http://line.me/R/msg/text/?" + WWW.EscapeURL(message), game.Run("click share_line"));
		Assert.Contains("OpenURL http://line.me/R/msg/text/?Animal+Fantasista%21++", game.Output);
		string others = game.Run("click share_twitter", "click share_facebook");
		Assert.DoesNotContain("OpenURL", others);
		// The other two objects log nothing beyond their own click echoes.
		Assert.DoesNotContain("share", others.Replace("> click share_", ""));
	}
}
