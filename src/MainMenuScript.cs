using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {

	public  GameObject SensetivitySelectHud;
	public  GameObject highScoreHud;
	private bool backKeyReady;
	public GameObject RateDialogBox;
	public HudManagerScript clickManager;
	void Start () {
	}

	void OnEnable()
	{
		// The back key counts as ready only 1 s after the menu is shown; it is reset whenever the
		// menu hides.
		StartCoroutine ("WaitAndPrint");

	}
	void OnDisable()
	{
		backKeyReady = false;
	}
	IEnumerator WaitAndPrint() {
		yield return new WaitForSeconds(1);
		backKeyReady =true;
	}
	// Update is called once per frame
	void Update () {
		// Escape quits the app once the back key is ready, unless the sensitivity panel is open;
		// the analytics session is ended first.
		if (Input.GetKeyDown ("escape") && backKeyReady && !SensetivitySelectHud.activeInHierarchy) {
			clickManager.mNerdFlurry.EndSession();
			Application.Quit ();
		}
	}

	void TochSelectBtnClick()
	{
		SensetivitySelectHud.SetActive(true);
	}

	void  HighScoreBtnClick()
	{
		gameObject.SetActive(false);
		highScoreHud.SetActive(true);
	}


}
