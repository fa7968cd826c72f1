/*
 * Panel that shows the saved coin total each time it is enabled. Its buttons swap it for the
 * boost, leaderboard or main menu panels.
 */
using UnityEngine;

public class PurchaseItemScript : MonoBehaviour
{
		public ScoreHandler scoreManagerScript;
		public GameObject BoostHud;
		public GameObject MainLeaderBoardHud;
		public GameObject InAppPurchaseHud;
		public GameObject Main_menuHUD;
		public UILabel TotalCoinLabel;
		public HudManagerScript clickManagerScript;
		// Use this for initialization
		void Start ()
		{
				
		}

		void OnEnable ()
		{

				TotalCoinLabel.text = scoreManagerScript.GetCoins().ToString ();
				
		}
		// Update is called once per frame
		void Update ()
		{
				// Escape leaves by reloading the "TempleRun" scene rather than switching panels.
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.LoadLevel ("TempleRun");
				}
		}

		void HomeBtnClick ()
		{
				InAppPurchaseHud.SetActive (false);
				Main_menuHUD.SetActive (true);
		}
		void BoostBtnClick ()
		{
				gameObject.SetActive (false);
				BoostHud.SetActive (true);
		}

		void LeaderboardBtnClick ()
		{
				gameObject.SetActive (false);
				MainLeaderBoardHud.SetActive (true);
		}

}
