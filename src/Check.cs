using UnityEngine;

/// <summary>
/// Only holds the newa reference; it has no behaviour of its own.
/// </summary>
public class Check : MonoBehaviour {

	public GameObject newa;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
