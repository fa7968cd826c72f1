/*
 * Pages through how-to images, showing one at a time. OnEnable resets to page 0, and NextPage and
 * BackPage each move one step, activating the new page and hiding the one just left.
 */
using UnityEngine;

public class HowToAnimationsController : MonoBehaviour {

	[SerializeField]
	private GameObject[] howToImages = new GameObject[1];

	int PageNo;

	void OnEnable () {

		for (int i = 0; i < howToImages.Length; i++) {
			howToImages[i].SetActive (false);
		}

		howToImages [0].SetActive (true);
		PageNo = 0;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextPage(){
		// The cap of 4 means howToImages needs at least five entries for the last page.
		if (PageNo < 4) {
			PageNo++;		
			
			howToImages [PageNo].SetActive (true);
			
			if(PageNo > 0){
				howToImages [PageNo - 1].SetActive (false);
			}
		}
		
	}

	public void BackPage(){

		if (PageNo > 0) {
			PageNo--;
			
			howToImages [PageNo].SetActive (true);
			howToImages [PageNo + 1].SetActive (false);
		}
		
	}
}
