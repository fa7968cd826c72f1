/*
 * Each frame that the player named "Main Player" is in lane 0 or 2, this pins the object to x = 0
 * at the root object's height and depth.
 */
using UnityEngine;

public class LockMovementPos : MonoBehaviour {

	float x,z;
	PlayerMovement playerObs;

	void Start () {
		playerObs = GameObject.Find ("Main Player").GetComponent<PlayerMovement>();

	}
	
	// Update is called once per frame
	void Update () {

		if (playerObs.laneCount == 0 || playerObs.laneCount == 2) {
			transform.position = new Vector3(0,this.transform.root.gameObject.transform.position.y,this.transform.root.gameObject.transform.position.z);
		}
	
	}

}
