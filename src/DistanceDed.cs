/*
 * Declares a component whose Start and Update do nothing.
 */
using UnityEngine;

public class DistanceDed : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
