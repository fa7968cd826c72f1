/*
 * Hides this panel on Escape or when cancel is pressed. The get-coins button also closes the boost
 * panel if it is open, or otherwise the character panel, then opens the in-app purchase panel.
 */
using UnityEngine;

public class GetCoinsScript : MonoBehaviour {
	
	public GameObject InAppPurchaseHud;
	public GameObject BoostHud;
	public GameObject characterHud;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	if(Input.GetKeyDown("escape"))
	{
		gameObject.SetActive(false);
	}
	}
	
	void OnEnable()
	{
	}
	void GetCoinsClick()
	{
		gameObject.SetActive(false);
		if(BoostHud.active)
		{
			BoostHud.SetActive(false);
		}
		else if(characterHud.active)
		{
			characterHud.SetActive(false);
		}
		
		InAppPurchaseHud.SetActive(true);
	}
	void CancelBtnClick()
	{
		gameObject.SetActive(false);
	}
}
