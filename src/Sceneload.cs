using UnityEngine;
using System.Collections;

public class Sceneload : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		StartCoroutine("loadNext");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Waits one second, then loads build index 1.
	/// </summary>
	IEnumerator loadNext(){
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(1);
	}
	
}
