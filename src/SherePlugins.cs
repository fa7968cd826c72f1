/*
 * Shares a promo message from UI buttons. OnClick routes by this GameObject's name. For the LINE
 * button, the message is URL-escaped, appended to LINE's text-share address and opened with
 * Application.OpenURL.
 */
using UnityEngine;
using LitJson;  // JSON用ライブラリを参照しています。


public class SherePlugins : MonoBehaviour {

	public Texture2D shareTexture;    // 共有する画像をインスペクタから指定します。

	//テストで入れている
	public void ShareTwitter() {

		string SHARE_MSG = "https://play.google.com/store/apps/details?id=com.lanrovik.AnimalFantasista&hl=ja";
	}


	public void ShareLINE () {
		
		string SHARE_MSG = "Animal Fantasista!  まで進んだよ！キミはどこまでドリブルできる？目指せ！ファンタジスタ！https://play.google.com/store/apps/details?id=com.lanrovik.AnimalFantasista&hl=ja";
		
		// エンコード
		var encoded = WWW.EscapeURL(SHARE_MSG);
		// Escaping is needed because the message holds spaces, non-ASCII text and its own query
		// string.
		var url = "http://line.me/R/msg/text/?" + encoded;
		
		Application.OpenURL(url);
		
	}

	public void OnClick()
	{
		if (gameObject.name == "share_facebook")
		{
		}

		if (gameObject.name == "share_line")
		{
			ShareLINE();
		}

		if (gameObject.name == "share_twitter")
		{
			ShareTwitter();
		}
	}
}
