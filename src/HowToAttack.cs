/*
 * Loops a two-image demo. ChangeImage waits a second, hides Images[0] and shows Images[1], waits
 * another second and swaps them back. It then clears repeatFlag so that Update starts the next
 * cycle. At least two images are needed.
 */
using UnityEngine;
using System.Collections;

public class HowToAttack : MonoBehaviour {

	[SerializeField]
	private GameObject[] Images = new GameObject[1];

	bool repeatFlag;	

	void OnEnable () {
		StartCoroutine("ChangeImage");
	}

	// Use this for initialization
	void Start () {

		StartCoroutine("ChangeImage");
		
	}
	
	// Update is called once per frame
	void Update () {

		if(repeatFlag == false){
			StartCoroutine("ChangeImage");
		
			repeatFlag = true;
		}

	}

	IEnumerator ChangeImage(){
		yield return new WaitForSeconds(1.0f);
		
		Images [0].SetActive (false);
		Images [1].SetActive (true);	

		yield return new WaitForSeconds(1.0f);

		Images [0].SetActive (true);
		Images [1].SetActive (false);
		
		repeatFlag = false;
	}

}
