/*
 * Feeds level positions to the player and the camera. Start finds the player and, when
 * gameModeFlag is set, the CameraPosSet, then copies three cameraPosObs positions into its path
 * points. Whenever the player raises changeRockPosFlag, SendLanePosition packs three turnObs
 * coordinates into CenterRockPos and lowers the flag.
 */
using UnityEngine;

public class SendPlayerPos : MonoBehaviour {

	[SerializeField]
	private PlayerMovement sendDataObs;

	[SerializeField]
	private CameraPosSet sendPosDataObs;

	[SerializeField]
	private GameObject[] turnObs = new GameObject[1];

	[SerializeField]
	private Transform[] cameraPosObs = new Transform[1];

	// Use this for initialization
	void Start () {
		sendDataObs = GameObject.Find ("Main Player").GetComponent<PlayerMovement>();

		if (sendDataObs.gameModeFlag) {
			sendPosDataObs = GameObject.Find ("CameraMovePos").GetComponent<CameraPosSet>();
		}

		// A CameraPosSet assigned in the inspector also receives the points when gameModeFlag is
		// off.
		if (sendPosDataObs != null) {
			sendPosDataObs.cameraPosVec [0] = cameraPosObs [0].position;
			sendPosDataObs.cameraPosVec [1] = cameraPosObs [1].position;
			sendPosDataObs.cameraPosVec [2] = cameraPosObs [2].position;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (sendDataObs.changeRockPosFlag) {
			SendLanePosition ();
		}
	}

	public void SendLanePosition(){

		// CenterRockPos holds three lane values, not a point: x coordinates when lanedirection is
		// false, z coordinates otherwise.
		if (sendDataObs.lanedirection == false) {
			sendDataObs.CenterRockPos.x = turnObs[0].transform.position.x;
			sendDataObs.CenterRockPos.y = turnObs[1].transform.position.x;
			sendDataObs.CenterRockPos.z = turnObs[2].transform.position.x;
			
		} else {
			sendDataObs.CenterRockPos.x = turnObs[0].transform.position.z;
			sendDataObs.CenterRockPos.y = turnObs[1].transform.position.z;
			sendDataObs.CenterRockPos.z = turnObs[2].transform.position.z;
		}

		sendDataObs.changeRockPosFlag = false;
	}

}
