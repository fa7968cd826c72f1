/*
 * Switches off every GameObject listed in the serialized Obs array whenever AllActiveFalse is
 * called.
 */
using UnityEngine;

public class ActiveEvent : MonoBehaviour {

	[SerializeField]
	private GameObject[] Obs = new GameObject[1];	

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void AllActiveFalse(){

		for (int i = 0; i < Obs.Length; i++) {
			Obs[i].SetActive (false);		
		}	
	}

}
