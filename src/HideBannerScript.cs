/*
 * Each frame, follows the static HudManagerScript.hideFlag: the object sits at its starting
 * position or 150 units higher, and z is always forced to 0.
 */
using UnityEngine;

public class HideBannerScript : MonoBehaviour {

	[SerializeField]
	public GameHandler HCbanner;

	bool flag;

	Vector3 myPos;

	[SerializeField]
	public GameObject ShopHUDobs;


	// Use this for initialization
	void Awake () {
	}

	void Start(){
		myPos = this.transform.position;
	}

	// Update is called once per frame
	void Update () {
	
		if (HudManagerScript.hideFlag == false) {
			transform.position = new Vector3(myPos.x,myPos.y,0);
		} 

		if (HudManagerScript.hideFlag == true) {
			transform.position = new Vector3(myPos.x,myPos.y + 150,0);
		} 
	}
}
