/*
 * Shows and stores the touch sensitivity choice. The "Touch" preference holds 1 for low and 0 for
 * high; the chosen option shows the "box-with-arrow" sprite and the other shows "blank". Escape or
 * the home button hides the panel.
 */
using UnityEngine;

public class TouchSelectionHud : MonoBehaviour {
	public UISprite LowSensecheckedSprite;
	public UISprite HighSensecheckedSprite;
	public GameObject mainMenuHud;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	   if(Input.GetKeyDown(KeyCode.Escape))
	   {
		   gameObject.SetActive(false);
	   }
	}
	
	void OnEnable()
	{
		// An unset key reads 0, so high is marked by default; any other value leaves both sprites
		// as they were.
		if(PlayerPrefs.GetInt("Touch") == 1)
		{
			LowSensecheckedSprite.spriteName = "box-with-arrow";
			HighSensecheckedSprite.spriteName = "blank";
		}
		else if(PlayerPrefs.GetInt("Touch") == 0)
		{
			LowSensecheckedSprite.spriteName = "blank";
			HighSensecheckedSprite.spriteName = "box-with-arrow";
		}
	}
	
	void HighSensetivityClick()
	{
		PlayerPrefs.SetInt("Touch",0);
		LowSensecheckedSprite.spriteName = "blank"; 
        HighSensecheckedSprite.spriteName = "box-with-arrow";	
	}
	
	void LowSensetivityClick()
	{
		PlayerPrefs.SetInt("Touch",1);
		LowSensecheckedSprite.spriteName = "box-with-arrow";
		HighSensecheckedSprite.spriteName = "blank";	
	}
	
	void HomeBtnClick()
	{
		gameObject.SetActive(false);
	}
	
	
	
	
}
