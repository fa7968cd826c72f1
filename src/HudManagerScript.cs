/*
 * Drives the main menu, gameplay, pause, shop and game-over panels by turning GameObjects on and
 * off from button callbacks. It also keeps the sound, daily-bonus and power-up bars in step. Start
 * caches components and reads saved prefs. The static retryFlag survives a scene reload, so a
 * restart skips the menu and begins play at once. Pausing sets Time.timeScale to 0 and resuming
 * sets it back to 1. Every scene change reloads either the level named "templeRun" or build index
 * 2, depending on the player's game mode.
 */
using UnityEngine;
using System.Collections;

public class HudManagerScript : MonoBehaviour {

	public TitleAnimeEvent PlayerEvent;
	private PlayerMovement PLM;
	[SerializeField]
	private GameObject HardButton;
	public GameObject ShareGrid;
	public GameObject shareBgGrid;
	public GameObject Main_menuHUD,Game_playHUD,Game_pauseHUD,MovingPanel_GamePauseHUD,Game_overHUD;
	public GameObject ShopHUD;
	public GameObject SoundBtn;
	public GameObject PauseSoundButton;
	public GameObject grid;
	public GameObject bgGrid;

	public GameObject _progressbar, _multiplyerIcon, _secondProgressbar, _secondMultiplyerIcon;
	public GameObject FbButton;
	public GameObject MeCharacterHUD;
	public GameObject MissionHUD;
	public GameObject Splash;
	public GameObject DailyCoinsToken;
	public ScoreHandler scoreScript;
	/// <summary>
	/// Set when the shop opens. It is cleared by the shop's home button and by HomeScreen or
	/// RestartScreen. Being static, it outlives a scene load.
	/// </summary>
	static public bool hideFlag;

	public GameObject GameManagerObj;
	[SerializeField]
	private GameObject titleImage;
	[SerializeField]
	private ChangeMessage CM;
	public bool startFlag;
	public GameObject gamestate;
	private AudioSource[] audioSources;
	[SerializeField]
	private UISlicedSprite bg;
	[SerializeField]
	private UISlicedSprite PauseSoundBtnBg;
	[SerializeField]
	private UISlicedSprite Pausebg;
	public GameHandler _gameStateValue;
	private UISprite powerIconSprite;
	private UISprite secondPowerIconSprite;
	private UISlider slider;
	private UISlider secondSlider;
	private UILabel DailyTokenLabel;
	public NerdFlurry mNerdFlurry;
	[SerializeField]
	private Sprite[] soundImage = new Sprite[1];
	/// <summary>
	/// Static so it survives Application.LoadLevel. The restart paths set it, and the next Start
	/// consumes and clears it.
	/// </summary>
	static public bool retryFlag = false;

	// Use this for initialization
	void Awake()
	{

		gamestate.GetComponent<GameHandler>().gameState = GameState.GameReady;
		Main_menuHUD.SetActive(true);
	}
	void Start () {



		GameManagerObj = GameObject.Find("GameManager");

		PLM = GameObject.Find("Main Player").GetComponent<PlayerMovement>();

		DailyTokenLabel = DailyCoinsToken.transform.GetChild(0).gameObject.GetComponent<UILabel>();

		mNerdFlurry = new NerdFlurry();
		mNerdFlurry.StartSession(GameConstants.FLURRY_API_KEY);
		mNerdFlurry.LogEvent("ZombieRun3D Event",true);

		// Grants 500 coins once per calendar day. Today's date is stored after the grant, so a
		// second launch on the same day matches it and skips the bonus.
		string Today = System.DateTime.Now.ToString("MM/dd/yyyy");
		if(!PlayerPrefs.GetString("Todaydate").Equals(Today))
		{
			scoreScript.SaveCoins(500);
			DailyToken("500  Coins  Added");
			PlayerPrefs.SetString("Todaydate",Today);
		}

		// Only sources that exist at this moment are collected. StartSound and StopSound mute or
		// unmute just these.
		audioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

		powerIconSprite = _multiplyerIcon.GetComponent<UISprite>();
		secondPowerIconSprite = _secondMultiplyerIcon.GetComponent<UISprite>();
		slider = _progressbar.GetComponent<UISlider>();
		secondSlider = _secondProgressbar.GetComponent<UISlider>();

		// A restart from the previous scene skips the main menu and starts the camera and player
		// events. The flag is then cleared so that a later ordinary load shows the menu again.
		if (retryFlag == true) {
			Main_menuHUD.SetActive(false);
			Game_playHUD.SetActive(true);
			GameManagerObj.GetComponent<CameraEvent>().cameraEvent = CameraEventState.Start;
			PlayerEvent.StartEvent();
			retryFlag = false;
			startFlag = true;
		}

		if(PlayerPrefs.GetString("sound").Equals("off"))
		{

			bg.spriteName = "btns_sound_off";
			StopSound();

		}
		else
		{

			bg.spriteName = "btns_sound_on";
			StartSound();
		
		}
	}


	void OnApplicationPause(bool pause)
	{
		// Auto-pauses only when the app is backgrounded during a run, not while in menus or after
		// game over.
		if (pause && _gameStateValue.gameState == GameState.GameRunning) {
			PauseClickBtn();
			
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// The title image mirrors the main menu's visibility every frame, whichever code path
		// toggled the menu.
		titleImage.SetActive(Main_menuHUD.activeSelf);
	}
	///play button clciked here
	void PlayClickBtn()
	{
		PlayerEvent.StartEvent();
		Main_menuHUD.SetActive(false);
		GameManagerObj.GetComponent<CameraEvent>().cameraEvent = CameraEventState.Start;
		Game_playHUD.SetActive(true);
		Game_pauseHUD.SetActive(true);

		startFlag = true;
	}

	public	void MeButtonClick()
	{
		Main_menuHUD.SetActive(false);
		MeCharacterHUD.SetActive(true);
	}
	public void BackButtonOnMeHUDClick()
	{
		PlayerPrefs.SetString("LoadScreen","LoadAdd");
		// gameModeFlag picks the scene: false loads "templeRun" by name, and true loads build
		// index 2. The same choice recurs in every scene change below.
		if(!PLM.gameModeFlag)
		{
			Application.LoadLevel("templeRun");
		}
		else
		{
			Application.LoadLevel(2);
		}

		
	}

	///Mission Button Clicked HeRE

	public void MissionBtnClick()
	{
		Main_menuHUD.SetActive(false);
		MissionHUD.SetActive(true);
	}
		void ShareClickBtn()
	{
		Debug.Log("Share");

	}
		
	void ShopClickBtn()
	{
		hideFlag = true;
		mNerdFlurry.LogEvent("Shop Button Clicked",false);
		Main_menuHUD.SetActive(false);
		ShopHUD.SetActive(true);
		
	}

	public void MainMenuRateThisAppClick()
	{
		mNerdFlurry.LogEvent("Rate this app Button Clicked",false);
		Application.OpenURL("market://details?id=com.examplestudio.zombierun");
	}
 /// <summary>
 /// Whether the share panel is open; settingsButtonBool keeps the settings panel's own state.
 /// </summary>
 bool shareButtonBool;
 bool settingsButtonBool;
	public void settinsclick()
		{
		// Moves the settings grid and its background to y 30 (open) or y -137.095 (closed) over
		// 0.5 s. The bool records which way the next click will go.
		if (!settingsButtonBool) {
						TweenPosition.Begin (bgGrid.gameObject, 0.5f, new Vector3 (0, 30f, 0));
						TweenPosition.Begin (grid.gameObject, 0.5f, new Vector3 (0, 30f, 0));
						settingsButtonBool = true;
			
				} else {
						TweenPosition.Begin (bgGrid.gameObject, 0.5f, new Vector3 (0, -137.095f, 0));
						TweenPosition.Begin (grid.gameObject, 0.5f, new Vector3 (0, -137.095f, 0));
						settingsButtonBool = false;
					}				

		}

		public void ShareClick()
		{
			if (!shareButtonBool) {
				TweenPosition.Begin (shareBgGrid.gameObject, 0.5f, new Vector3 (0, 30f, 0));
				TweenPosition.Begin (ShareGrid.gameObject, 0.5f, new Vector3 (0, 30f, 0));
				shareButtonBool = true;
				
			} else {
				TweenPosition.Begin (shareBgGrid.gameObject, 0.5f, new Vector3 (0, -137.095f, 0));
				TweenPosition.Begin (ShareGrid.gameObject, 0.5f, new Vector3 (0, -137.095f, 0));
				shareButtonBool = false;
			}
			
			
		}

		void SoundClickBtn()
	{
		
		// The sound button's sprite name is the on/off state. The "sound" pref written here is
		// what Start reads on the next load, and both sound buttons' sprites are kept matching.
		if(bg.spriteName =="btns_sound_on")
		{
			StopSound();
			Debug.Log("Clicked");
			PlayerPrefs.SetString("sound","off");
			bg.spriteName = "btns_sound_off";
			PauseSoundBtnBg.spriteName = "btns_sound_off";
		}
		else
		{
			StartSound();
			PlayerPrefs.SetString("sound","on");
			bg.spriteName = "btns_sound_on";

			PauseSoundBtnBg.spriteName = "btns_sound_on";
		}
	}
	void SoundClickBtnGamePause()
	{
		
		if(bg.spriteName =="btns_sound_on")
		{
			PlayerPrefs.SetString("sound","off");
			bg.spriteName = "btns_sound_off";
			PauseSoundBtnBg.spriteName = "btns_sound_off";
			StopSound();

		}
		else
		{
			PlayerPrefs.SetString("sound","on");
			bg.spriteName = "btns_sound_on";
			PauseSoundBtnBg.spriteName = "btns_sound_on";
			StartSound();
		}
	}

	void DailyToken(string TokenValue)
	{
			// Slides the banner to y 417.92 over 1 s. Three seconds after this call,
			// ResetDailyToken slides it back to y 511.8535, and about one second later
			// DeactiveToken hides it.
			DailyCoinsToken.SetActive(true);
			DailyTokenLabel.text = TokenValue;
			TweenPosition.Begin(DailyCoinsToken, 1,new Vector3(0,417.92f,0));
			Invoke("ResetDailyToken",3);
	}
	void ResetDailyToken()
	{
		TweenPosition.Begin(DailyCoinsToken, 1,new Vector3(0,511.8535f,0));
		Invoke("DeactiveToken",1);
	}

	void DeactiveToken()
	{
		DailyCoinsToken.SetActive(false);
	}

	public void PauseClickBtn()
	{
		// Does nothing after game over. Setting timeScale to 0 freezes scaled time, so the resume
		// path must restore it before its own Invoke can fire.
		if (_gameStateValue.gameState != GameState.GameOver) {
			_gameStateValue.gameState = GameState.GamePaused;
						Time.timeScale = 0;
						// The pause button's sprite swaps to the start icon; ResumeClickBtn sets
						// it back to "paused".
						if (Pausebg.spriteName == "paused") {
								Pausebg.spriteName = "btns_start";
						}
				
						

						Game_pauseHUD.SetActive (true);
						TweenPosition.Begin(MovingPanel_GamePauseHUD.gameObject, 0.5f,new Vector3(56.9537f,0,15.66136f));
						CM.ChangeName();

				}

	}

	public void showProgressPowerImage(string power)
	{
		powerIconSprite.spriteName = power;
		_multiplyerIcon.SetActive(true);
		_progressbar.SetActive(true);
	}

	public void showSecondProgressPowerImage(string secondpower)
	{
		secondPowerIconSprite.spriteName = secondpower;
		_secondMultiplyerIcon.SetActive(true);
		_secondProgressbar.SetActive(true);
	}

	public void invisibleProgressPowerImage()
	{
		//Remove Gameobject
		_multiplyerIcon.SetActive(false);
		_progressbar.SetActive(false);
	}

	public void invisibleSecondProgressPowerImage()
	{
		//Remove Gameobject
		_secondMultiplyerIcon.SetActive(false);
		_secondProgressbar.SetActive(false);
	}

	public void progressSliderUpdate(float x)
	{
		// A value under 0.01 counts as the power-up having run out. For example, 0.005 hides the
		// icon and bar, while 0.02 keeps them shown.
		slider.sliderValue = x;
		//Power Up end time frame, slider updates and hide progress image
		if(x < .01f)
		{
			invisibleProgressPowerImage();
		}
	}
	public void secondProgressSliderUpdate(float x)
	{
		secondSlider.sliderValue = x;
		//Power Up end time frame, slider updates and hide progress image
		if(x < .01f)
		{
			invisibleSecondProgressPowerImage();
		}
	}

	public void shareButtonWhatsApp()
	{
	}

	public void shareButtonCommon()
	{
	}

	// ****************************All game over button methods starts here************************* //
	void HomeClickBtn()
	{
		retryFlag = false;
		// timeScale persists across scene loads, so it is reset here in case this runs from the
		// paused state. Clearing retryFlag makes the reload show the main menu.
		Time.timeScale = 1;
		PlayerPrefs.SetString("LoadScreen","LoadAdd");
		PlayerPrefs.SetString("GameState","Home");
		if(!PLM.gameModeFlag)
		{
			Application.LoadLevel("templeRun");
		}
		else
		{
			Application.LoadLevel(2);
		}
	}
	void RestartClickBtn()
	{
		Time.timeScale = 1;
		// The reloaded scene's Start sees retryFlag and goes straight into play.
		retryFlag = true;
		if(!PLM.gameModeFlag)
		{
			Application.LoadLevel("templeRun");
		}
		else
		{
			Application.LoadLevel(2);
		}
	}
	void ResumeClickBtn()
	{
		Pausebg.spriteName ="paused";
			
		_gameStateValue.gameState = GameState.GameRunning;
		TweenPosition.Begin(MovingPanel_GamePauseHUD.gameObject, 0.5f,new Vector3(-65.36075f,0,0));
		// timeScale must be back at 1 before the Invoke, because Invoke waits in scaled time. The
		// 0.6 s delay lets the 0.5 s slide-out finish before the pause HUD is disabled.
		Time.timeScale = 1;
		Invoke("DisableGamePauseHUD",0.6f);
		CM.ChangeName();

	}
		
	void DisableGamePauseHUD()
	{
		Game_pauseHUD.SetActive(false);

	}
	public void CallingGameOver()
	{
		// The game-over panel appears after 1 s. ShowNend then waits a further 1.5 s before
		// showing an interstitial ad.
		Invoke ("CallingAfterGameOver", 1);


	}
	void CallingAfterGameOver()
	{

		Game_playHUD.SetActive(false);
		Game_overHUD.SetActive(true);
		
		StartCoroutine("ShowNend");

	}
	IEnumerator ShowNend()
	{
		yield return new WaitForSeconds(1.5f);
		NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();
	}

	void HomeScreen()
	{
		PlayerPrefs.SetString("LoadScreen","LoadAdd");
		PlayerPrefs.SetString("GameState",null);
		hideFlag = false;
		if(!PLM.gameModeFlag)
		{
			Application.LoadLevel("templeRun");
		}
		else
		{
			Application.LoadLevel(2);
		}
	}
	void RestartScreen()
	{
		PlayerPrefs.SetString("GameState","restart");
		// Marks the next load as a restart in both the static flag and the "GameState" pref.
		retryFlag = true;
		hideFlag = false;
		
		if(!PLM.gameModeFlag)
		{
			Application.LoadLevel("templeRun");
		}
		else
		{
			Application.LoadLevel(2);
		}
	}
	void StartSound()
	{
		foreach (AudioSource audioSource in audioSources)
		{
			audioSource.mute =false;
		}
	}
	void StopSound()
	{
		foreach (AudioSource audioSource in audioSources)
		{
			audioSource.mute =true;
		}
	}
	void OnApplicationQuit()
	{
		PlayerPrefs.SetString("GameState",null);


	}

	//End Click functions
}
