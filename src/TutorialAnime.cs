/*
 * Animates a tutorial hand icon for the gesture in hundST. Each frame it slides down, up, left or
 * right at speed units per second, and BackPos snaps it back to its start position 1.5 seconds
 * later, after which a new BackPos is queued.
 */
using UnityEngine;
using System.Collections;

public class TutorialAnime : MonoBehaviour {

	public TutorialState hundST;

	[SerializeField]
	private float speed;

	[SerializeField]
	private Transform arrowImage;

	[SerializeField]
	private Transform LockPos;

	[SerializeField]
	private Transform MovePos;

	void Start () {
		
	}

	void OnEnable () {
		// Left gestures start at x = 12 and all others at x = -188, both at y = 150.
		if (hundST != TutorialState.Left) {
			this.transform.localPosition = new Vector3(-188, 150, 0);
		} else {
			this.transform.localPosition= new Vector3(12, 150, 0);
		}

		StartCoroutine ("BackPos");
	}
	
	// Update is called once per frame
	void Update () {
		HundImageAnime ();
	}

	private bool stopFlag;

	public float GetAim(Vector3 p1, Vector3 p2) {
		return (p1 - p2).magnitude;
	}

	void HundImageAnime(){
		
		float aim = GetAim (LockPos.position, MovePos.position);
		
		if (hundST == TutorialState.none) {
			this.transform.Translate (0, -speed * Time.deltaTime, 0);
			
		}
		
		if (hundST == TutorialState.Jump) {
			this.transform.Translate (0, speed * Time.deltaTime, 0);
		}
		
		if (hundST == TutorialState.Left) {
			this.transform.Translate (-speed * Time.deltaTime, 0, 0);
		}
		
		
		if (hundST == TutorialState.right) {
			this.transform.Translate (speed * Time.deltaTime, 0, 0);
		}
		
		// stopFlag allows only one pending BackPos from here; it is cleared only when that
		// coroutine finishes.
		if (stopFlag == false) {
			StartCoroutine ("BackPos");
		}
		
		stopFlag = true;
		
	}

	IEnumerator BackPos(){

		yield return new WaitForSeconds(1.5f);

		if (hundST != TutorialState.Left) {
			this.transform.localPosition = new Vector3(-188, 150, 0);
		} else {
			this.transform.localPosition= new Vector3(12, 150, 0);
		}

		stopFlag = false;
		
		yield break;
	}
}
