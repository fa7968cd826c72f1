using UnityEngine;

/// <summary>
/// Drives the camera sequences: an opening look at the player, then normal play, and a snap and
/// look on turns.
/// </summary>
public class CameraEvent : MonoBehaviour {

	/// <summary>
	/// Element 1 is written in Start, so the array set in the inspector must hold at least two
	/// entries.
	/// </summary>
	public GameObject[] cameraObj = new GameObject[1];
	GameObject PlayerObj,MainCameraObj;

	public CameraEventState cameraEvent;
	void Start () {

		cameraEvent = CameraEventState.None;
		PlayerObj = GameObject.Find ("Main Player");
		MainCameraObj = GameObject.Find ("Main Camera");
		cameraObj[1] = GameObject.Find ("TurnCamera");
		timer = 0;
	}

	public float maxTime;
	float timer;
	bool FindFlag;
	public float EASING = 1.0f;
	// Update is called once per frame
	void Update () {
	
		StartCameraEvent ();
	}

	void StartCameraEvent() {

			// The Start state (the opening look) turns the camera toward the player for two seconds with shake off, then
			// switches to PlayNow.
			if (cameraEvent == CameraEventState.Start) {
			MainCameraObj.GetComponent<SheakCamera> ().enabled = false;
				timer += Time.deltaTime;
				if (timer <=2) {
					// A fixed 0.1 slerp factor per frame, so the turn speed depends on frame rate.
					cameraObj [0].transform.rotation = Quaternion.Slerp (cameraObj[0].transform.rotation,Quaternion.LookRotation(PlayerObj.transform.position - cameraObj [0].transform.position),0.1f);
				} else {
					cameraEvent = CameraEventState.PlayNow;
				timer = 0;
				}
			}

		// PlayNow is left as is and reapplied every frame until another state is set.
		if (cameraEvent == CameraEventState.PlayNow) {
			MainCameraObj.GetComponent<SheakCamera> ().enabled = true;
			cameraObj [0].GetComponent<CameraMovement>().easingFlag = true;
		}

			if (cameraEvent == CameraEventState.Turn) {
			MainCameraObj.GetComponent<SheakCamera> ().enabled = false;
			cameraObj [0].GetComponent<CameraMovement>().easingFlag = false;
			// FindFlag makes the snap to TurnCameraPos happen once per Turn event; it is cleared
			// when the event ends.
			if (FindFlag == false) {
				cameraObj[1] = GameObject.Find("TurnCameraPos");
				cameraObj [0].transform.position = cameraObj [1].transform.position;
				cameraObj [0].transform.rotation = cameraObj [1].transform.rotation;
				FindFlag = true;
			}
					timer += Time.deltaTime;
					// timer is shared with the Start state and reset at the end of each event, so the
					// events must not overlap.
					if (timer <=1.5f) {
						cameraObj[0].transform.rotation = Quaternion.Slerp (cameraObj[0].transform.rotation,Quaternion.LookRotation(PlayerObj.transform.position - cameraObj [0].transform.position),0.1f);
							
					} else {
						timer = 0;
						FindFlag = false;
						cameraEvent = CameraEventState.PlayNow;
					}


			}
	}
}
