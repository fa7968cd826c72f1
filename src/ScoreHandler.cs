/*
 * Tracks the current run's coins and distance and mirrors them to labels each frame. Multipliers
 * come from the player state and the mission number. Best score, coin total, tutorial flag,
 * character and mission are persisted in PlayerPrefs, with a three-entry high-score table and
 * matching dates. A coroutine re-checks the current mission goal every second. On success it
 * advances the mission, raises GameHandler's speed and slides a notice token in and out.
 */
using UnityEngine;
using System.Collections;
using System;

public class ScoreHandler : MonoBehaviour {


	public int coins = 0;
	private int coinMultiplier;
	private int distMultiplier;
	public int distance = 0;
	public TextMesh ScoreLabel;
	public TextMesh MultiplyerLabel;
	public TextMesh CoinText;
	public TextMesh GameOverScoreLabel;
	public TextMesh GameOverCoinText;
	private int playerHealth = 100;
	/// <summary>
	/// Static arrays kept sorted ascending by score, with date entries moved alongside, so index 0
	/// holds the lowest score.
	/// </summary>
	public static int[] highscores = new int[3];
	public static string[] date = new string[3]{"NA" , "NA" , "NA"};
	UILabel  MissionLabel;
	public GameObject MissionToken;
	private GameHandler mainScript;
	public HudManagerScript clickManagerScript;
	private int lukaHitCount = 0;
	private int smallBarricadeJumpCount = 0;
	private int rollCount = 0;

	void Start () {
		coinMultiplier = 1;
		distMultiplier = 1;
		coins = 0;
		distance = 0;
		playerHealth = 100;
		MissionLabel = MissionToken.transform.GetChild(0).gameObject.GetComponent<UILabel>();
		mainScript = gameObject.GetComponent<GameHandler>();
		// The mission checker starts only below mission 10, the last one with a goal.
		if( GetMissionNumber() < 10)
		StartCoroutine(StartMission(GetMissionNumber()));
		loadScores();
	}

	void loadScores(){
		for(int i = 0 ; i < 3; i++) {
			// Keys are the index followed by a suffix, such as 0highscore; missing keys read as 0
			// and an empty string.
			highscores[i] = PlayerPrefs.GetInt(i + "highscore");
			date[i] = PlayerPrefs.GetString(i + "date");
		}
	}
	
	/// <summary>
	/// A score goes into the first slot holding 0. Otherwise it replaces the lowest entry if
	/// larger; e.g. {100, 200, 300} with 250 becomes {200, 250, 300}.
	/// </summary>
	public void GetLocalScoreData(int _score){
		//Testing scores against the stored ones
		bool placedInFreeSlot = false;
		for(int i = 0 ; i < 3; i++) {
			if(highscores[i] == 0){
				highscores[i] = _score;
				date[i] = System.DateTime.Now.Date.ToShortDateString();
				placedInFreeSlot = true;
				break;
			}
		}
		//Sorting the list
		Array.Sort(highscores , date);
		if(!placedInFreeSlot){
			// After the ascending sort, index 0 is the smallest score and the one to evict.
			if(_score > highscores[0]){
				highscores[0] = _score;
				date[0] = System.DateTime.Now.Date.ToShortDateString();
				PlayerPrefs.SetString(0 + "date" , date[0]);
				PlayerPrefs.SetInt(0 + "highscore", highscores[0]);
			}
			Array.Sort(highscores , date);
		}
		//Updating the Highscores
		for(int i = 0 ; i < 3; i++) {
			PlayerPrefs.SetString(i + "date" , date[i]);
			PlayerPrefs.SetInt(i + "highscore" , highscores[i]);
		}
	}
	
	void Update()
	{
		// Outside GameRunning nothing updates, including distance.
		if(mainScript.gameState == GameState.GameRunning){
			CoinText.text = coins.ToString();
			GameOverCoinText.text = coins.ToString();
			ScoreLabel.text = distance.ToString();
			ShareButton.coinNum = coins.ToString();
			GameOverScoreLabel.text = distance.ToString();
			if(mainScript.playerState == PlayerState.DoubleScorer){
				// With mission 3, DoubleScorer gives 2 + 2*3 = 8 and Ordinary gives 1 + 3 = 4.
				// Other states keep the last multipliers; CoinDoubler leaves distMultiplier as it
				// was.
				distMultiplier =  2 + ( 2 * GetMissionNumber() );
			}
			if(mainScript.playerState == PlayerState.CoinDoubler){
				coinMultiplier = 2;
			}
			
			if(mainScript.playerState == PlayerState.Ordinary  ){
				coinMultiplier = 1;
				distMultiplier = 1 + GetMissionNumber();
			}
			
			MultiplyerLabel.text = distMultiplier + "x";
			
			// Adds distMultiplier once per frame.
			CalculateDistance(1);
		}
	}
	
	public void CoinsCollected(int values)
	{
		// The multiplier in force at collection time applies.
		coins = coins + (values * coinMultiplier);
	}

	public void CalculateDistance(int values){
		distance = distance + (values * distMultiplier);
	}
	
	void DecreaseHealth(int values){
		playerHealth = playerHealth - values;
		// At 0 or below the game ends and the HUD hide flag is raised.
		if(playerHealth <=0){
			gameObject.GetComponent<GameHandler>().gameState = GameState.GameOver;
			HudManagerScript.hideFlag = true;
		}
	}

	public void SetScore(int _score){
		
		PlayerPrefs.SetInt("SCORE", _score);
	}
	
	public int GetScore(){
		return PlayerPrefs.GetInt("SCORE");
	}
	
	
	public void SaveScores(int _score){
		// The stored best is replaced only by a strictly larger score.
		if(_score > GetScore())
		{
			SetScore(_score);
		}
	}
	
	public void SetCoins(int coins){
		
		PlayerPrefs.SetInt("COINS", coins);
	}
	
	public int GetCoins(){
		return PlayerPrefs.GetInt("COINS");
	}
	
	public void SaveCoins(int _coins){
		//gettting previous coins
		_coins = _coins + GetCoins();
		
		SetCoins(_coins);
	}

	public void SetTutorialOnStart(int isTrue){

		PlayerPrefs.SetInt("TUTORIAL" , isTrue);
	}

	public int GetTutorialStatus(){
		return PlayerPrefs.GetInt("TUTORIAL");
	}

	public void SetCharacter(int charIdx){

		PlayerPrefs.SetInt("ME" , charIdx);
	}

	public int GetCharacterNumber(){
		return PlayerPrefs.GetInt("ME");
	}

	void SetMission(int missionNum){

		PlayerPrefs.SetInt("MISSION" , missionNum);
		// Speed grows 2 per mission; e.g. mission 3 gives 66.
		mainScript.playerSpeed = 60 + (2 * missionNum);
	}
	
	public int GetMissionNumber(){
		return PlayerPrefs.GetInt("MISSION");
	}


	public void LukaHit(int values){
		lukaHitCount += values;
	}

	public void BarricadeJump(int values){
		smallBarricadeJumpCount += values;
	}
	
	public void LargeBarricadeRoll(int values){
		rollCount += values;
	}

	/// <summary>
	/// Waits a second and tests only the branch for missionNum, so at most one mission advances per
	/// check. It then restarts itself with the updated number, and keeps polling after mission 10
	/// with no branch left to match.
	/// </summary>
	public IEnumerator StartMission(int missionNum){
		yield return new WaitForSeconds(1.0f);
		if( coins >=100  && missionNum == 0){
			TweenMissionToken("Mission 1 Completed");
			missionNum = 1;
			ResetMissionValues();
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 1 Completed" , false);
		} 
		else if(coins >= 500 && missionNum == 1){
			TweenMissionToken("Mission 2 Completed");
			missionNum = 2;
			SetMission(missionNum);
			ResetMissionValues();
			clickManagerScript.mNerdFlurry.LogEvent("Mission 2 Completed" , false);
		}
		else if(smallBarricadeJumpCount >= 10  && missionNum == 2){
			TweenMissionToken("Mission 3 Completed");
			missionNum = 3;
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 3 Completed" , false);
		}
		else if(lukaHitCount >= 10 && missionNum == 3){
			TweenMissionToken("Mission 4 Completed");
			missionNum = 4;
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 4 Completed" , false);
		}
		else if(coins >= 1500 && missionNum == 4){
			TweenMissionToken("Mission 5 Completed");
			missionNum = 5;
			SetMission(missionNum);
			ResetMissionValues();
			clickManagerScript.mNerdFlurry.LogEvent("Mission 5 Completed" , false);
		}
		else if(lukaHitCount >= 20 && missionNum == 5){
			TweenMissionToken("Mission 6 Completed");
			missionNum = 6;
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 6 Completed" , false);
		}
		else if(smallBarricadeJumpCount >= 25 && missionNum == 6){
			TweenMissionToken("Mission 7 Completed");
			missionNum = 7;
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 7 Completed" , false);
		}
		else if(lukaHitCount >= 25 && missionNum == 7){
			TweenMissionToken("Mission 8 Completed");
			missionNum = 8;
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 8 Completed" , false);
		}
		else if(PlayerPrefs.GetInt("NinthMissionCoin") >=5000 && missionNum == 8){
			TweenMissionToken("Mission 9 Completed");
			missionNum = 9;
			PlayerPrefs.SetInt("NinthMissionCoin", 0);
			SetMission(missionNum);
			clickManagerScript.mNerdFlurry.LogEvent("Mission 9 Completed" , false);
		}
		else if(coins >= 2000 && missionNum == 9){
			TweenMissionToken("Mission 10 Completed");
			missionNum = 10;
			SetMission(missionNum);
			ResetMissionValues();
			clickManagerScript.mNerdFlurry.LogEvent("Mission 10 Completed" , false);
		}
		StartCoroutine(StartMission(missionNum));
	}

	void ResetMissionValues(){
		lukaHitCount = 0;
		rollCount = 0;
		smallBarricadeJumpCount = 0;
	}

	/// <summary>
	/// Slides the token in over 1 second, starts sliding it back after 3 seconds, and hides it 1
	/// second after that.
	/// </summary>
	void TweenMissionToken(string TokenValue){
		MissionToken.SetActive(true);
		MissionLabel.text = TokenValue;
		TweenPosition.Begin(MissionToken , 1.0f , new Vector3(0, 413.2969f, 0));
		Invoke("ResetTweenMissionToken" , 3.0f);
	}

	void ResetTweenMissionToken(){
		TweenPosition.Begin(MissionToken , 1.0f , new Vector3(0, 530.6672f, 0));
		Invoke("DeactiveToken" , 1.0f);
	}

	void DeactiveToken(){
		MissionToken.SetActive(false);
	}

}
