/*
 * Keeps a camera turned toward the player and parked on PosObs each frame. A trigger tagged "Turn"
 * sets the player's cameraPosReset and ControlFlag, which starts a single two-second linear tween
 * through the three points in cameraPosVec. ReSetPos clears both flags 2.3 seconds later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CameraPosSet : MonoBehaviour {

	[SerializeField]
	private Transform PosObs;

	[SerializeField]
	private PlayerMovement PLM;

	public Vector3[] cameraPosVec = new Vector3[1];

	private bool onesFlag;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		this.transform.rotation = Quaternion.Slerp (transform.rotation,Quaternion.LookRotation(PLM.gameObject.transform.position - this.transform.position), 0.1f);
		
		if(!PLM.cameraPosReset){
			this.transform.position = PosObs.position;
		}

		if(PLM.cameraPosReset){	
			// onesFlag stops the path tween from being restarted every frame while cameraPosReset
			// stays true, and ReSetPos clears it.
			if (onesFlag == false) {
				this.transform.DOLocalPath (new Vector3[3]{cameraPosVec[0],
					cameraPosVec[1],
					cameraPosVec[2]}, 2f, 
					PathType.Linear, PathMode.Full3D,10, null);
			}
			onesFlag = true;
		}
	}

	private void OnTriggerEnter(Collider hit){

		if (hit.tag == "Turn") {

			Debug.Log("Turnhit");

			PLM.cameraPosReset = true;
			PLM.ControlFlag = true;
			StartCoroutine("ReSetPos");
		}

	}

	IEnumerator ReSetPos(){
		yield return new WaitForSeconds (2.3f);
		PLM.cameraPosReset = false;
		onesFlag = false;
		PLM.ControlFlag = false;
	}
	
}
