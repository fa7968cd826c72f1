/*
 * Upgrade shop for five power-ups. Each Deduct method charges the price for the power-up's current
 * level through purchaseValue. It then refreshes that item's progress bar and price label, updates
 * the coin total, and logs an analytics event carrying the new level. Prices come from
 * CoinsRequired and bar fill comes from the level, both recomputed on each refresh, so the display
 * follows whatever level purchaseValue reports. Start fills every label and bar once, while
 * OnEnable refreshes only the coin total. A one-time Facebook like reward is tracked in
 * PlayerPrefs.
 */
using UnityEngine;

public class ShopStoreScript : MonoBehaviour
{
		public GameObject InAppGameObj;
		public GameObject ourGangHud;

		public GameObject NotEnoughCoinsHud;
		int RecentCoins;
		public TextMesh TotalUserCoins;
		public GameObject MainMenuHUD;
		public GameObject ShopHUD;
		public GameObject Facebook_button;
		public TextMesh BoostScoreLabel, CoinDoublerScoreLabel, MagnetScoreLabel, MultiplyerScoreLabel, ShieldScoreLabel;
		public TextMesh Facebooklabel;
		/// <summary>
		/// Holds the per-power-up levels and performs the coin deductions. Every price and bar fill
		/// in this class is derived from its getters.
		/// </summary>
		public VirtualStoreScript purchaseValue;
		public ScoreHandler scoreScript;
		//progress bar
		public GameObject _progressbarMagnet; 
		public GameObject _progressbarBoost;
		public GameObject _progressbarCoindoubler; 
		public GameObject _progressbarMultiplyer; 
		public GameObject _progressbarShield; 
		
		/// <summary>
		/// Cached in Start from the progress-bar objects; the slider update methods write their
		/// sliderValue.
		/// </summary>
		UISlider sliderMagnet;
		UISlider sliderBoost;
		UISlider sliderCoindoubler;
		UISlider sliderMultiplyer;
		UISlider sliderShield;
		UISlicedSprite DulFacebookBtn;
		//
		private int BoostScoreValue;
		private int CoinDoublerScoreValue;
		private int MagnetScoreValue;
		private int MultiplyerScoreValue;
		private int ShieldScoreValue;
		private string powerUpTag;
		public HudManagerScript clickManagerScript;
		void Start ()
		{
				// Boost's label shows the raw price. The other four labels are overwritten just
				// below by the ShowRequiredCoinsFor methods, which blank a label at the 5000
				// fallback.
				BoostScoreValue = CoinsRequired (purchaseValue.GetSprintTimeLevel ());
				BoostScoreLabel.text = BoostScoreValue.ToString ();
				CoinDoublerScoreValue = CoinsRequired (purchaseValue.GetCoinDoubleTimeLevel ());
				CoinDoublerScoreLabel.text = CoinDoublerScoreValue.ToString ();
				MagnetScoreValue = CoinsRequired (purchaseValue.GetMagnetTimeLevel ());
				MagnetScoreLabel.text = MagnetScoreValue.ToString ();
				MultiplyerScoreValue = CoinsRequired (purchaseValue.GetScoreMultiplierTimeLevel ());
				MultiplyerScoreLabel.text = MultiplyerScoreValue.ToString ();
				ShieldScoreValue = CoinsRequired (purchaseValue.GetShieldTimeLevel ());
				ShieldScoreLabel.text = ShieldScoreValue.ToString ();
				
				//progressbar
				sliderMagnet = _progressbarMagnet.GetComponent<UISlider> ();
				sliderCoindoubler = _progressbarCoindoubler.GetComponent<UISlider> ();
				sliderMultiplyer = _progressbarMultiplyer.GetComponent<UISlider> ();
				sliderShield = _progressbarShield.GetComponent<UISlider> ();
				MagnetProgressSliderUpdate();
				BoostProgressSliderUpdate();
				CoinDoublerProgressSliderUpdate();
				MultiplyerProgressSliderUpdate();
				ShieldProgressSliderUpdate();
				//coin required call
				ShowRequiredCoinsForCoindoubler ();
				ShowRequiredCoinsForMagnet ();
				ShowRequiredCoinsForMultiplyer ();
				ShowRequiredCoinsForShield ();
				//Facebook
				if (PlayerPrefs.GetInt("FacebookButton") == 1) {
						Facebooklabel.text = "Already a Fan";
				}
				
		}
		
		// Update is called once per frame
		void Update ()
		{
				// Escape returns to the main menu, except while the not-enough-coins panel is
				// active.
				if (Input.GetKeyDown ("escape") && !NotEnoughCoinsHud.active) {
					MainMenuHUD.SetActive(true);
					ShopHUD.SetActive(false);
				}
		}

		void OnEnable ()
		{
				ShowCoinsOnEnable ();
		}

		public void HomeButtonClick ()
		{
			// Clears the static flag that HudManagerScript set when the shop opened.
			HudManagerScript.hideFlag = false;
				MainMenuHUD.SetActive (true);
				ShopHUD.SetActive (false);
		}

		public void DeductCoinsForBoost ()
		{
				powerUpTag = "Boost";
				RecentCoins = scoreScript.GetCoins ();
				// Boost prices by the sprint level, and its label shows the next level's price.
				purchaseValue.DeductCoinsSprint (CoinsRequired (purchaseValue.GetSprintTimeLevel ()));
				// For example, a purchase at level 0 costs 500; if the level then reads 1, this
				// label becomes 1500. Unlike the other items, Boost's label is never blanked at
				// 5000.
				BoostScoreLabel.text = CoinsRequired (purchaseValue.GetSprintTimeLevel ()).ToString ();
				BoostProgressSliderUpdate ();
				ShowTotalCoins ();
				sendFlurrydata (powerUpTag);
		}
		
		public void ShowRequiredCoinsForCoindoubler ()
		{
				int price = CoinsRequired (purchaseValue.GetCoinDoubleTimeLevel ());
				
				// 5000 is CoinsRequired's fallback for any level outside 0 to 4, so at level 5
				// this label is left blank.
				if (price == 5000){
						CoinDoublerScoreLabel.text = "";
				}
				else{
						CoinDoublerScoreLabel.text = price.ToString ();
				}
		}

		public void DeductCoinsForCoindoubler ()
		{
				powerUpTag = "Coindoubler";
				RecentCoins = scoreScript.GetCoins ();
				// The level is read before the deduction, so the charge is the current level's
				// price. The refresh calls after it read the updated level.
				purchaseValue.DeductCoinDoubler (CoinsRequired (purchaseValue.GetCoinDoubleTimeLevel ()));
				CoinDoublerProgressSliderUpdate ();
				ShowRequiredCoinsForCoindoubler ();
				ShowTotalCoins ();
				sendFlurrydata (powerUpTag);

		}
		
		public void ShowRequiredCoinsForMagnet ()
		{
				int price = CoinsRequired (purchaseValue.GetMagnetTimeLevel ());
				
				if (price == 5000)
						MagnetScoreLabel.text = "";
				else
						MagnetScoreLabel.text = price.ToString ();
		}
		
		public void DeductCoinsForMagnet ()
		{
				powerUpTag = "Magnet";
				RecentCoins = scoreScript.GetCoins ();
				purchaseValue.DeductCoinsMagnet (CoinsRequired (purchaseValue.GetMagnetTimeLevel ()));
				MagnetProgressSliderUpdate ();
				ShowRequiredCoinsForMagnet ();
				ShowTotalCoins ();
				sendFlurrydata (powerUpTag);

		}
		
		public void ShowRequiredCoinsForMultiplyer ()
		{
				int price = CoinsRequired (purchaseValue.GetScoreMultiplierTimeLevel ());
				
				if (price == 5000)
						MultiplyerScoreLabel.text = "";
				else
						MultiplyerScoreLabel.text = price.ToString ();
		}

		public void DeductCoinsForMultiplyer ()
		{
				powerUpTag = "Multiplier";
				RecentCoins = scoreScript.GetCoins ();
				purchaseValue.DeductCoinsScoreMultiplier (CoinsRequired (purchaseValue.GetScoreMultiplierTimeLevel ()));
				MultiplyerProgressSliderUpdate ();
				ShowRequiredCoinsForMultiplyer ();
				ShowTotalCoins ();
				sendFlurrydata (powerUpTag);

		}
		
		public void LikeFacebookClick()
		{
				if(PlayerPrefs.GetInt("FacebookButton") == 0)
				{
						// The 1000-coin reward and the flag go together: once FacebookButton is 1,
						// later clicks do nothing.
						scoreScript.SaveCoins(1000);				
						ShowTotalCoins();
						Facebooklabel.text = "Already a Fan";
						Application.OpenURL("https://www.facebook.com/examplestudio");
						PlayerPrefs.SetInt("FacebookButton",1);
				}
		}
		
		public void ShowRequiredCoinsForShield ()
		{
				int price = CoinsRequired (purchaseValue.GetShieldTimeLevel ());
				
				if (price == 5000)
						ShieldScoreLabel.text = "";
				else
						ShieldScoreLabel.text = price.ToString ();
		}
		
		public void DeductCoinsForShield ()
		{
				powerUpTag = "shield";
				RecentCoins = scoreScript.GetCoins ();
				purchaseValue.DeductCoinsShield (CoinsRequired (purchaseValue.GetShieldTimeLevel ()));
				ShieldProgressSliderUpdate ();
				ShowRequiredCoinsForShield ();
				ShowTotalCoins ();
				sendFlurrydata (powerUpTag);
		}
		
		public void ShowTotalCoins ()
		{
				// ShowTotalCoins and ShowCoinsOnEnable perform the same read of the saved coin
				// count.
				TotalUserCoins.text = scoreScript.GetCoins ().ToString ();
		}
		public void ShowCoinsOnEnable()
		{
				TotalUserCoins.text = scoreScript.GetCoins ().ToString ();
		}
		public void MagnetProgressSliderUpdate()
		{
				// Levels 1 to 5 fill the bar at 0.22, 0.42, 0.61, 0.80 and 1. Level 0 or any other
				// value leaves the slider unchanged. The same table is repeated for each slider
				// below.
				if (purchaseValue.GetMagnetTimeLevel () == 1) {
						sliderMagnet.sliderValue = 0.22f;
				} else if (purchaseValue.GetMagnetTimeLevel () == 2) {
						sliderMagnet.sliderValue = 0.42f;
				} else if (purchaseValue.GetMagnetTimeLevel () == 3) {
						sliderMagnet.sliderValue = 0.61f;
				} else if (purchaseValue.GetMagnetTimeLevel () == 4) {
						sliderMagnet.sliderValue = 0.80f;
				} else if (purchaseValue.GetMagnetTimeLevel () == 5) {
						sliderMagnet.sliderValue = 1f;
				}
		}
		public void BoostProgressSliderUpdate()
		{
		}
		public void MultiplyerProgressSliderUpdate()
		{
				if (purchaseValue.GetScoreMultiplierTimeLevel () == 1) {
						sliderMultiplyer.sliderValue = 0.22f;
				} else if (purchaseValue.GetScoreMultiplierTimeLevel () == 2) {
						sliderMultiplyer.sliderValue = 0.42f;
				} else if (purchaseValue.GetScoreMultiplierTimeLevel () == 3) {
						sliderMultiplyer.sliderValue = 0.61f;
				} else if (purchaseValue.GetScoreMultiplierTimeLevel () == 4) {
						sliderMultiplyer.sliderValue = 0.80f;
				} else if (purchaseValue.GetScoreMultiplierTimeLevel () == 5) {
						sliderMultiplyer.sliderValue = 1f;
				}
		}
		public void CoinDoublerProgressSliderUpdate()
		{
				if (purchaseValue.GetCoinDoubleTimeLevel () == 1) {
						sliderCoindoubler.sliderValue = 0.22f;
				} else if (purchaseValue.GetCoinDoubleTimeLevel () == 2) {
						sliderCoindoubler.sliderValue = 0.42f;
				} else if (purchaseValue.GetCoinDoubleTimeLevel () == 3) {
						sliderCoindoubler.sliderValue = 0.61f;
				} else if (purchaseValue.GetCoinDoubleTimeLevel () == 4) {
						sliderCoindoubler.sliderValue = 0.80f;
				} else if (purchaseValue.GetCoinDoubleTimeLevel () == 5) {
						sliderCoindoubler.sliderValue = 1f;
				}
		}
		public void ShieldProgressSliderUpdate()
		{
				if (purchaseValue.GetShieldTimeLevel () == 1) {
						sliderShield.sliderValue = 0.22f;
				} else if (purchaseValue.GetShieldTimeLevel () == 2) {
						sliderShield.sliderValue = 0.42f;
				} else if (purchaseValue.GetShieldTimeLevel () == 3) {
						sliderShield.sliderValue = 0.61f;
				} else if (purchaseValue.GetShieldTimeLevel () == 4) {
						sliderShield.sliderValue = 0.80f;
				} else if (purchaseValue.GetShieldTimeLevel () == 5) {
						sliderShield.sliderValue = 1f;
				}
		}

		/// <summary>
		/// Receives the tag the Deduct method just set. The comparison is exact and case-sensitive,
		/// so "shield" must stay lowercase, and an unmatched tag sends nothing.
		/// </summary>
		void sendFlurrydata(string tagpowerup)
		{
				
			System.Collections.Generic.Dictionary<string, string> eventParameters = new System.Collections.Generic.Dictionary<string, string>();
				

			// Each branch sends one event whose single parameter is keyed by the event name and
			// holds the level read after the purchase, for example "Magnet purchased" with "3".
			if (tagpowerup == "shield") {
						eventParameters.Add ("Shield purchased", purchaseValue.GetShieldTimeLevel().ToString());
			clickManagerScript.mNerdFlurry.LogEvent("Shield purchased", eventParameters, false);
					} else if (tagpowerup == "Magnet") {
						eventParameters.Add ("Magnet purchased", purchaseValue.GetMagnetTimeLevel().ToString());
			clickManagerScript.mNerdFlurry.LogEvent("Magnet purchased", eventParameters, false);
					} else if (tagpowerup == "Multiplier") {
						eventParameters.Add ("Multiplier purchased", purchaseValue.GetScoreMultiplierTimeLevel().ToString());
			clickManagerScript.mNerdFlurry.LogEvent("Multiplier purchased", eventParameters, false);
					} else if (tagpowerup == "Coindoubler") {
						eventParameters.Add ("Coindoubler purchased", purchaseValue.GetCoinDoubleTimeLevel().ToString());
			clickManagerScript.mNerdFlurry.LogEvent("Coindoubler purchased", eventParameters, false);
					} else if (tagpowerup == "Boost") {
						eventParameters.Add ("Boost purchased", purchaseValue.GetSprintTimeLevel().ToString());
			clickManagerScript.mNerdFlurry.LogEvent("Boost purchased", eventParameters, false);
					} else if (tagpowerup == "fb") {
						eventParameters.Add ("fb clicked", "coins saved");
						clickManagerScript.mNerdFlurry.LogEvent("fb like  purchased", eventParameters, false);
				}
				
				
		}

		void InAppBtnClick()
		{
				// Each of these buttons replaces the shop panel with another by deactivating this
				// object first.
				gameObject.SetActive (false);
				InAppGameObj.SetActive (true);
		}
		void OurGangClick()
		{
				gameObject.SetActive (false);
				ourGangHud.SetActive (true);
		}

		int CoinsRequired(int level)
		{
				// Maps an upgrade level to its price: 0 gives 500, 1 gives 1500, 2 gives 3000, 3
				// gives 7000 and 4 gives 10000. Any other level, including 5, falls to the 5000
				// default, which the ShowRequiredCoins methods display as a blank label.
				switch (level) {
				case 0:
						return 500;
						
				case 1:
						return 1500;
						
				case 2:
						return 3000;
						
				case 3:
						return 7000;
						
				case 4:
						return 10000;
						
				default:
						return 5000;
				}
		}
		
}
