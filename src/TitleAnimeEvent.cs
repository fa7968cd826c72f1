/*
 * Animates the title-screen character and then hands over to gameplay. Until StartEvent,
 * PlayerWalk eases the character toward target[pointNo], and RotateEvent turns it for four seconds
 * before moving on to the next target, wrapping to 0. StartEvent stops that patrol, and
 * PlayerGOEvent runs the intro: it shows ImageObs, jumps and plays a sound, runs toward GoTarget,
 * re-centres x, sets GameRunning and disables this component.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class TitleAnimeEvent : MonoBehaviour {

	public GameHandler _gameStateValue;

	private PlayerMovement PLM;

	[SerializeField]
	private Transform LookTarget;

	[SerializeField]
	private Transform GoTarget;

	[SerializeField]
	private Transform[] target = new Transform[1];

	[SerializeField]
	private GameObject ImageObs;

	public float EASING = 1.0f;

	[SerializeField]
	private int pointNo = 1;

	private bool rotateFlag;

	private bool moveFlag = true;

	private bool runFlag;
	
	private bool lookFlag;
	
	private bool jumpFlag;

	public bool popFlag;
	
	private Vector3 jumpOffset; 

	// Use this for initialization
	void Start () {
		PLM = this.GetComponent<PlayerMovement>();
		jumpOffset = new Vector3(1,0,1);
	}
	
	// Update is called once per frame
	void Update () {

		if (rotateFlag == true) {
			transform.rotation = Quaternion.Slerp (transform.rotation,  target[pointNo].transform.rotation, Time.deltaTime *1.0f);
		} 

		if (jumpFlag) {
			// jumpOffset (1,0,1) makes the hop land one unit back on both x and z; clearing
			// jumpFlag creates the tween only once.
			transform.DOJump(this.transform.position - jumpOffset,2,1,0.5f).SetEase(Ease.Linear);
			jumpFlag = false;
		}

		if (lookFlag == true) {
			transform.rotation = Quaternion.Slerp (transform.rotation, LookTarget.transform.rotation, Time.deltaTime * 10.0f);
		}

		PlayerWalk ();

		if (runFlag == true) {

			transform.rotation = new Quaternion(0,0,0,0);
			transform.rotation = Quaternion.Slerp (transform.rotation, GoTarget.transform.rotation, Time.deltaTime *1.0f);

			Vector3 targetpos = GoTarget.position - transform.position;
			// Each frame covers EASING*deltaTime of the remaining gap, so with EASING 1 at 60 fps
			// it moves about 1/60 of the distance and slows as it closes in.
			Vector3 velo = targetpos * EASING * Time.deltaTime;
			
			transform.position += velo;
		}

	}

	void PlayerWalk(){

		Vector3 targetpos = target[pointNo].position - transform.position;
		Vector3 velo = targetpos * EASING * Time.deltaTime;

		if (moveFlag) {

			transform.position += velo;
			
			// Within 1.2 units counts as arrival; dropping moveFlag makes RotateEvent start only
			// once per arrival.
			if (targetpos.magnitude <= 1.2f) {

				moveFlag = false;
				StartCoroutine("RotateEvent");

			}
		}
	}

	public void StartEvent(){

		rotateFlag = false;
		moveFlag = false;
		StopCoroutine("RotateEvent");

		StartCoroutine("PlayerGOEvent");
	}

	IEnumerator RotateEvent(){

		rotateFlag = true;

		yield return new WaitForSeconds(4.0f);

		rotateFlag = false;

		pointNo++;

		if (pointNo >= target.Length) {
			pointNo = 0;
		}

		moveFlag = true;
	}

	IEnumerator PlayerGOEvent(){

		ImageObs.SetActive (true);
		jumpFlag = true;
		lookFlag = true;

		PLM.audioMngr.TitleSound ();

		yield return new WaitForSeconds(1.0f);

		ImageObs.SetActive (false);
		runFlag = true;
		popFlag = true;

		yield return new WaitForSeconds(0.2f);

		transform.position = new Vector3(0,transform.position.y,transform.position.z);

		yield return new WaitForSeconds(0.5f);

		_gameStateValue.gameState = GameState.GameRunning;

		this.enabled = false;
	}

}
