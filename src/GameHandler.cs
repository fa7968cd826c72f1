using UnityEngine;
using System;

public class GameHandler : MonoBehaviour {

	
	public int generateZombiePlat;
	public bool isZombiePlaced;
	bool gameOverHandled;

	public float timeCounter;
	public float nextPowerupTime;
	public float timeIncrement;

	public HudManagerScript clickManager;
	public GameState gameState;
	/// <summary>
	/// Two independent power-up slots, where Ordinary marks a slot as empty.
	/// </summary>
	public PlayerState playerState;
	public PlayerState playerStateTwo;

	public ScoreHandler scoreManager;

	public UILabel scoreLabel;
	public UILabel coinLabel;


	public float playerSpeed;
	/// <summary>
	/// Each slot's value runs from 180 down to 0. The bars show value / 180, so 90 is half full.
	/// </summary>
	float powerValue;
	float powerValueTwo;

	VirtualStoreScript _store;

	// Button array. to activate and deactivate key bindings, mostly important for game over. 
	public GameObject Roll;
	public GameObject Jump;
	public GameObject Left;
	public GameObject Right;
	public GameObject OneMore;

	int speedIncrement;

	public float tempSpeed1;
	public float tempSpeed2;



	void  Awake()
	{
		speedIncrement = 0;
	}

	void  Start()
	{
		nextPowerupTime = 7f;
		timeIncrement = 0;
		// This is only a request. Platforms may cap it, and vSyncCount overrides it.
		Application.targetFrameRate = 500; //Boost frame rate to max
		playerState = PlayerState.Ordinary;
		playerStateTwo = PlayerState.Ordinary;
		// Base speed grows by 2 per mission, so MISSION 3 gives 66. A missing key reads as 0,
		// giving 60.
		playerSpeed = 60f + PlayerPrefs.GetInt("MISSION") * 2;
		_store = GetComponent<VirtualStoreScript>();

		tempSpeed1 = playerSpeed;
		tempSpeed2 = playerSpeed;
	}

	void  Update()
	{
		// Only running time counts; paused or ended states leave timeCounter unchanged.
		if(gameState == GameState.GameRunning)
		{	
			// For game progress & Game distance calculations. 
			timeCounter += 1 * Time.deltaTime;
		}
		// GameOver() State is called only ones. 
		if (gameState == GameState.GameOver && !gameOverHandled)
		{
			// TimeCounter reseted after the slow motion or 3 sec delay.
			timeCounter = 0;
			// After the gameOver events, the Hud changes to fb share.
			clickManager.CallingGameOver();
			// Gameoverscore posts to the panel which includes coins and score.
			scoreLabel.text = scoreManager.distance.ToString();
			coinLabel.text = scoreManager.coins.ToString();
			// Saves the local score data, the coins and the scores.
			scoreManager.GetLocalScoreData(scoreManager.distance);
			scoreManager.SaveCoins(scoreManager.coins);
			scoreManager.SaveScores(scoreManager.distance);
			// Set after saving so the game-over block runs only once.
			gameOverHandled = true;

	
		}
	}
	// This function is invoked after each powerup deactivation. Resets all the PowerUp Values to zero.
	void  ResetToOriginal()
	{
		// Only a Sprinter slot touches speed, and it restores the value captured at its own
		// pickup. SetPlayerState never puts Sprinter in both slots, so only one of tempSpeed1 and
		// tempSpeed2 is in use.
		if (playerState == PlayerState.Sprinter) {
			playerSpeed = tempSpeed1;
		}
		playerState = PlayerState.Ordinary;
		powerValue = 0f;
		clickManager.invisibleProgressPowerImage();
	}
	// This function is invoked after each powerup deactivation. Resets all the PowerUp Values to zero.
	void  ResetToOriginalSecond()
	{
		if (playerStateTwo == PlayerState.Sprinter) {
			playerSpeed = tempSpeed2;
		}
		playerStateTwo = PlayerState.Ordinary;
		powerValueTwo = 0f;
		clickManager.invisibleSecondProgressPowerImage();
	}


	// For any powerups received, this function is called 
	public void  SetPlayerState(PlayerState powerUpState)
	{
		// If the same type of powerup is  collected, the value is simply set to its max.
		if( playerState == powerUpState){
			powerValue = 180f;
		}
		else if( playerStateTwo == powerUpState){
			powerValueTwo = 180f;
		}
		//Cant be two of the same Powerup
		if (playerState == PlayerState.Ordinary && playerStateTwo != powerUpState) {
			playerState = powerUpState;
			ChangeStateOne ();

	
		} else if (playerStateTwo == PlayerState.Ordinary && playerState != powerUpState) {
		
			playerStateTwo = powerUpState;
			ChangeStateTwo ();
		}
	}



	// Handles the first growing and updates the LifeBar Progress UI
	public void  ChangeStateOne()
	{
		// Ordinary starts no timer, so an empty slot shows no bar.
		if (playerState != PlayerState.Ordinary)
		{
			if( playerState == PlayerState.Magnetron){
				// Expiry comes after 7 + level * 3 seconds, so level 2 lasts 13 s. The same
				// formula sets the drain step in DecreaseValueOne, keeping the bar and the timer
				// together.
				Invoke("ResetToOriginal", (7 + _store.GetMagnetTimeLevel() * 3) );
				powerValue = 180f;
				Invoke("DecreaseValueOne",1f);
				clickManager.showProgressPowerImage("icon_magnet");
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.Invincible){
				Invoke("ResetToOriginal", (7 + _store.GetShieldTimeLevel() * 3));
				powerValue = 180f;
				Invoke("DecreaseValueOne",1f);
				clickManager.showProgressPowerImage("icon_shield");
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.Sprinter){
				Invoke("ResetToOriginal", (7 + _store.GetSprintTimeLevel() * 3));
				powerValue = 180f;
				// Speed at pickup, restored by ResetToOriginal when the sprint ends.
				tempSpeed1 = playerSpeed;
				Invoke("DecreaseValueOne",1f);
				clickManager.showProgressPowerImage("boost");
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.CoinDoubler){
				Invoke("ResetToOriginal", (7 + _store.GetCoinDoubleTimeLevel() * 3));
				powerValue = 180f;
				Invoke("DecreaseValueOne",1f);
				clickManager.showProgressPowerImage("icon_item");
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.DoubleScorer){
				Invoke("ResetToOriginal", (7 + _store.GetScoreMultiplierTimeLevel() * 3));
				powerValue = 180f;
				Invoke("DecreaseValueOne",1f);
				clickManager.showProgressPowerImage("icon_scoreplus");
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
		}
	}
	// A recurring function, that decrements the progress UI, and its speed is directly related to PowerUp duration.
	void  DecreaseValueOne()
	{
		if (powerValue > 0 && gameState == GameState.GameRunning)
		{
			if( playerState == PlayerState.Invincible){
				// One step per second removes 180 / duration. At level 1 that is 180 / 10 = 18,
				// emptying the bar in 10 ticks.
				powerValue -= (180 / (7 + _store.GetShieldTimeLevel() * 3));
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.Magnetron){
				powerValue -= (180 / (7 + _store.GetMagnetTimeLevel() * 3));
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.CoinDoubler){
				powerValue -= (180 / (7 + _store.GetCoinDoubleTimeLevel() * 3));
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.DoubleScorer){
				powerValue -= (180 / (7 + _store.GetScoreMultiplierTimeLevel() * 3));
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			if( playerState == PlayerState.Sprinter){
				powerValue -= (180 / (7 + _store.GetSprintTimeLevel() * 3));
				clickManager.progressSliderUpdate( powerValue / 180); 
			}
			// Reschedules itself each second. The chain ends once powerValue reaches zero or the
			// game leaves the running state.
			Invoke("DecreaseValueOne" , 1f);
		}
		// If the game state is paused, for example the ad looks up, poweUp img is than invisible.
		if (powerValue > 0 && gameState != GameState.GameRunning)
		{
			clickManager.invisibleProgressPowerImage();
		}
	}
	// Handles the second growing and updates the LifeBar Progress UI
	public void  ChangeStateTwo()
	{
		// Mirrors ChangeStateOne for the second slot, with its own timers, bar and speed baseline.
		if (playerStateTwo != PlayerState.Ordinary)
			{
			if( playerStateTwo == PlayerState.Magnetron){
				Invoke("ResetToOriginalSecond", (7 + _store.GetMagnetTimeLevel() * 3));
				powerValueTwo = 180f;
				Invoke("DecreaseValueTwo",1f);
				clickManager.showSecondProgressPowerImage("icon_magnet");
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.Invincible){
				Invoke("ResetToOriginalSecond", (7 + _store.GetShieldTimeLevel() * 3));
				powerValueTwo = 180f;
				Invoke("DecreaseValueTwo",1f);
				clickManager.showSecondProgressPowerImage("icon_shield");
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.Sprinter){
				Invoke("ResetToOriginalSecond", (7 + _store.GetSprintTimeLevel() * 3));
				powerValueTwo = 180f;
				// Speed at pickup, restored by ResetToOriginalSecond when the sprint ends.
				tempSpeed2 = playerSpeed;
				Invoke("DecreaseValueTwo",1f);
				clickManager.showSecondProgressPowerImage("boost");
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.CoinDoubler){
				Invoke("ResetToOriginalSecond", (7 + _store.GetCoinDoubleTimeLevel() * 3));
				powerValueTwo = 180f;
				Invoke("DecreaseValueTwo",1f);
				clickManager.showSecondProgressPowerImage("icon_item");
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.DoubleScorer){
				Invoke("ResetToOriginalSecond", (7 + _store.GetScoreMultiplierTimeLevel() * 3));
				powerValueTwo = 180f;
				Invoke("DecreaseValueTwo",1f);
				clickManager.showSecondProgressPowerImage("icon_scoreplus");
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
		}
	}
	// A recurring function, that decrements the progress UI, and its speed is directly related to PowerUp duration.
	void  DecreaseValueTwo()
	{
		if (powerValueTwo > 0 && gameState == GameState.GameRunning)
		{
			
			if( playerStateTwo == PlayerState.Invincible){
				powerValueTwo -= (180 / (7 + _store.GetShieldTimeLevel() * 3));
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.Magnetron){
				powerValueTwo -= (180 / (7 + _store.GetMagnetTimeLevel() * 3));
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.CoinDoubler){
				powerValueTwo -= (180 / (7 + _store.GetCoinDoubleTimeLevel() * 3));
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.DoubleScorer){
				powerValueTwo -= (180 / (7 + _store.GetScoreMultiplierTimeLevel() * 3));
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			if( playerStateTwo == PlayerState.Sprinter){
				powerValueTwo -= (180 / (7 + _store.GetSprintTimeLevel() * 3));
				clickManager.secondProgressSliderUpdate( powerValueTwo / 180); 
			}
			Invoke("DecreaseValueTwo" , 1);
		}
		// If the game state is paused, for example the ad looks up, poweUp img is than invisible.
		if (powerValueTwo > 0 && gameState != GameState.GameRunning)
		{
			clickManager.invisibleSecondProgressPowerImage();
		}
	}

	void SendScoreEventFlurry(int playerScore)
	{

		// Earlier branches win, so exactly 1000, 5000 and 10000 log the lower bucket. Negative
		// scores log nothing, and every score above 25000 logs the last event.
		if(playerScore >= 0 && playerScore <= 1000)
		{
			
			clickManager.mNerdFlurry.LogEvent("User has scored between 0 and 1000" , false);
		}
		else if ( playerScore >= 1000 && playerScore <= 5000)
		{
			
			clickManager.mNerdFlurry.LogEvent("User has scored between 1000 and 5000", false);
		}
		else if ( playerScore >= 5000 && playerScore <= 10000)
		{
			
			clickManager.mNerdFlurry.LogEvent("User has scored between 5000 and 10000", false);
		}
		else if ( playerScore >= 10000 && playerScore <= 25000)
		{
			
			clickManager.mNerdFlurry.LogEvent("User has scored between 10000 and 25000", false);
		}
		else if ( playerScore > 25000)
		{
			
			clickManager.mNerdFlurry.LogEvent("User has scored between 25000 and 50000", false);
		}
		
	}
	// The functions that activate or deactivate the buttons. Mostly important for gameover-continueing
	public void  activeRoll()
	{
		Roll.SetActive(true);
	}
	public void  activeOneMore()
	{
		OneMore.SetActive(true);
	}

	public void  activeJump()
	{
		Jump.SetActive(true);
	}

	public void  activeLeft()
	{
		Left.SetActive(true);
	}

	public void  activeRight()
	{
		Right.SetActive(true);
	}

	public void  deactiveRoll()
	{
		Roll.SetActive(false);
	}
	public void  deactiveOneMore()
	{
		OneMore.SetActive(false);
	}
	

	
	public void  deactiveJump()
	{
		Jump.SetActive(false);
	}
	
	public void  deactiveLeft()
	{
		Left.SetActive(false);
	}
	
	public void  deactiveRight()
	{
		Right.SetActive(false);
	}
	

}
