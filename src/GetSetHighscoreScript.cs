/*
 * Picks which leaderboard panel to show when enabled: a connection-failure panel when offline, a
 * name-entry panel when no name is saved, or the global leaderboard with a loading sprite while
 * GlobalHighScoreDataScript fetches data. Submitting a name stores it, posts the current distance
 * if it beats the saved best, and fetches the data again two seconds later. Home and Escape reload
 * the templeRun scene.
 */
using UnityEngine;
using System.Collections;
using System;


public class GetSetHighscoreScript : MonoBehaviour {
	
	public GameObject _leaderBoardHUD;
	public GameObject MainNenuHUD;
	public GameObject BoostHud;
	public GameObject OurGangHud;
	
	public GlobalHighScoreDataScript globalHighScoreDataScript;
	public GameObject EnterYourNameHUD;
	
	public GameObject GlobalLeaderBoardHUD;
	
	
	public UILabel playerName;
	
	public ScoreHandler scoreHandler;
	
	public GameObject loadingSpriteNew;
	
	public GameObject connectionFailure;

	// Use this for initialization
	void Start () {
	}
	
	void OnEnable()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The "name" key reads 0 until SubButtonClicked sets it to 1, so 0 means no name has
			// been entered.
			if(PlayerPrefs.GetInt("name") == 0)
			{
				loadingSpriteNew.SetActive(false);
				EnterYourNameHUD.SetActive(true);
		        GlobalLeaderBoardHUD.SetActive(false);
			}
			else
			{
				loadingSpriteNew.SetActive(true);
				EnterYourNameHUD.SetActive(false);
		        GlobalLeaderBoardHUD.SetActive(true);
				globalHighScoreDataScript.GetGlobalUserDataVal1();
			}
		}else
			{
				loadingSpriteNew.SetActive(false);
	            EnterYourNameHUD.SetActive(false);
		        GlobalLeaderBoardHUD.SetActive(false);
				connectionFailure.SetActive(true);
			}	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("escape"))
		{
			Application.LoadLevel("templeRun");
		}
	}
	void HomeBtnClick()
	{
		Application.LoadLevel("templeRun");
		gameObject.SetActive(false);
		MainNenuHUD.SetActive(true);
	}
	void OurGangBtnClick()
	{
		gameObject.SetActive(false);
		OurGangHud.SetActive(true);
	}
	
	void BoostBtnClick()
	{
		gameObject.SetActive(false);
		BoostHud.SetActive(true);
	}
	
	 IEnumerator GetAllData()
	{
		yield return new WaitForSeconds(2f);
	    globalHighScoreDataScript.GetGlobalUserDataVal1();
	}
	
	void SubButtonClicked()
	{
		// The placeholder text or an empty field is ignored, and the entry panel stays open.
		if(playerName.text == "Type Here" || playerName.text.Length < 1)
		{
		}
		else
		{
			PlayerPrefs.SetInt("name",1);
			PlayerPrefs.SetString("username",playerName.text);
			loadingSpriteNew.SetActive(true);
			EnterYourNameHUD.SetActive(false);
			GlobalLeaderBoardHUD.SetActive(true);
			int currentPlayerScore = scoreHandler.distance;
		    // Only a higher distance is saved and posted; with a saved 500 and a current 450,
		    // nothing is posted, but the data is still fetched again.
		    if(PlayerPrefs.GetInt("HighScoreNew") < currentPlayerScore)
			{
	    	  PlayerPrefs.SetInt("HighScoreNew",currentPlayerScore);
			  globalHighScoreDataScript.PostGlobalScore(currentPlayerScore);
			}
			StartCoroutine("GetAllData");
		}
	}
		
	public void TestBtnClick()
	{
	}
}
