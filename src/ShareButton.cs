/*
 * Toggles a share menu and posts the coinNum result to Twitter, LINE or Facebook. ShareCall slides
 * three buttons in or out over 0.2 seconds while fading their backgrounds, and it does nothing
 * while moving is set. Twitter goes through UM_ShareUtility with shareTexture, LINE opens a
 * message URL, and Facebook chains init, login and a feed post.
 */
using UnityEngine;
using System.Collections;
using Facebook;
using System.Collections.Generic;

public class ShareButton : MonoBehaviour {

	private string FeedLink = string.Empty;

	private string FeedLinkName = string.Empty;

	private string FeedLinkDescription = string.Empty;

	private string FeedPicture = string.Empty;

	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	public static ShareButton Instance;

	[SerializeField]
	private Sprite shareSprite;

	/// <summary>
	/// This is public static and read at share time, so it must hold the count before any Share
	/// method runs.
	/// </summary>
	public static string coinNum;

	[SerializeField]
	private GameObject Bg;

	public Transform twitterButton;
	public Transform facebookButton;
	public Transform LINEButton;

	bool moving;

	Vector3 twitterFrom;
	Vector3 facebookFrom;
	Vector3 LINEFrom;

	public Vector3 twitterTo;
	public Vector3 facebookTo;
	public Vector3 LINETo;

	public BoxCollider2D menu;
	public BoxCollider2D retry;

	public Texture2D shareTexture;

	void Awake () {
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		// Subtracting (0, -190, 0) puts all three start positions 190 units above this object's
		// local position.
		twitterFrom = facebookFrom = LINEFrom = transform.localPosition - new Vector3(0, -190, 0);
	}

	public void ShareCall()
	{
		if (moving) return;
		StartCoroutine(ShareCallCor());
	}

	/// <summary>
	/// Clears moving first so that the toggle runs even while an animation is in progress.
	/// </summary>
	public void Shareclose(){
		moving = false;
		StartCoroutine(ShareCallCor());
	}

	IEnumerator ShareCallCor()
	{

		moving = true;

		float timer = Time.time;
		float moveTime = 0.2f;

		Color c = new Color(1, 1, 1, 0);

		// The Twitter button's active state sets the direction: if it is visible the menu closes,
		// and if it is hidden the menu opens.
		if (twitterButton.gameObject.activeInHierarchy)
		{
			Bg.SetActive(false);

			while (Time.time - timer < moveTime)
			{
				// current runs from 0 to 1 over moveTime; at 0.1 seconds it is 0.5, halfway
				// between the two positions.
				float current = ((Time.time - timer)/moveTime);

				// Closing runs from the To positions toward the From positions while the
				// background alpha falls from 1 to 0.
				twitterButton.localPosition = twitterFrom*current + twitterTo * (1 - current);
				facebookButton.localPosition = facebookFrom*current + facebookTo * (1 - current);
				LINEButton.localPosition = LINEFrom*current + LINETo * (1 - current);
				c.a = 1 - current;
				twitterButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
				facebookButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
				LINEButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;

				yield return new WaitForEndOfFrame();
			}

			// The loop ends before current reaches exactly 1, so the final transparent state is
			// set here before the buttons are hidden.
			c.a = 0;
			twitterButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
			facebookButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
			LINEButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
			twitterButton.gameObject.SetActive(false);
			facebookButton.gameObject.SetActive(false);
			LINEButton.gameObject.SetActive(false);

		}
		else
		{

			Bg.SetActive(true);

			twitterButton.gameObject.SetActive(true);
			facebookButton.gameObject.SetActive(true);
			LINEButton.gameObject.SetActive(true);
			
			while (Time.time - timer < moveTime)
			{
				float current = ((Time.time - timer)/moveTime);
				
				twitterButton.localPosition = twitterTo*current + twitterFrom * (1 - current);
				facebookButton.transform.localPosition = facebookTo*current + facebookFrom * (1 - current);
				LINEButton.transform.localPosition = LINETo*current + LINEFrom * (1 - current);
				c.a = current;
				twitterButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
				facebookButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
				LINEButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
				yield return new WaitForEndOfFrame();
			}
		}

		// This runs after both branches and leaves the backgrounds opaque; after a close it
		// applies to buttons that are already hidden.
		c.a = 1;
		twitterButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
		facebookButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;
		LINEButton.FindChild("Background").GetComponent<SpriteRenderer>().color = c;

		moving = false;

	}

	public void ShareTwitter()
	{
		string appAddress = string.Empty;
		appAddress = "https://play.google.com/store/apps/details?id=com.example.ririmori&hl=ja";
		UM_ShareUtility.TwitterShare("薬草を" +coinNum  + "個集めたよ！ あなたはどこまで集められる？\n" + appAddress + " #game", this.shareTexture);
	}

	public void ShareLINE(){
		string appAddress = string.Empty;

		appAddress = "https://play.google.com/store/apps/details?id=com.example.ririmori&hl=ja";

		string sourceString = "薬草を"+coinNum + "個集めたよ！ あなたはどこまで集められる？\n" + appAddress;
		// EscapeUriString percent-encodes the non-ASCII text, spaces and newline so the message
		// can travel in the URL query.
		string LINEstring = "http://line.me/R/msg/text/?" + System.Uri.EscapeUriString(sourceString);
		
		Application.OpenURL(LINEstring);
	}

	public void ShareFacebook()
	{
		// Each step continues in a callback: Init calls Login, Login calls LoginCallback, and
		// LoginCallback posts only if the user ended up logged in.
		if (!FB.IsInitialized)
		{
			FB.Init(this.Login);
			return;
		}
		
		this.Login();
	}

	private void Login()
	{
		if (!FB.IsLoggedIn)
		{
			FB.Login(string.Empty, this.LoginCallback);
			return;
		}
		
		this.LoginCallback(null);
	}

	private void LoginCallback(FBResult result = null)
	{
		if (FB.IsLoggedIn)
		{
			FeedLink = "https://play.google.com/store/apps/details?id=com.example.ririmori&hl=ja";
			FeedLinkName = "迷いのリリーと森の番人";
		
			FeedLinkDescription = "薬草を"+ coinNum +"個集めたよ！ あなたはどこまで集められる？";
		
			// Posts a feed entry built from the link, name and description just set, with a fixed
			// header image and the empty FeedProperties.
			FB.Feed(string.Empty, this.FeedLink, this.FeedLinkName, string.Empty, this.FeedLinkDescription, "http://cdn.example/ShareImage/LillyMori_header.png", string.Empty, string.Empty, string.Empty, string.Empty, this.FeedProperties);
		
		}
		
	}
}
