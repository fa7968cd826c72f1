/*
 * Eases the camera toward a goal point each frame, but only while easingFlag is set. The player's
 * PlayerMovement.gameModeFlag picks the goal: the cameraPosObs transform when true, or a point
 * behind and above the target when false. The camera's height is then pinned to a fixed value, and
 * its rotation eases toward the target's.
 */
using UnityEngine;
using System.Collections;

public class CameraMovement : MonoBehaviour {
	public Transform target;
	private GameObject player;
	private PlayerMovement playerCS;
	private Vector3 offset;
	private Vector3 wantedPosition;
	private CharacterController character;
	
	public float distance;
	public float height;             
	public float damping;
	
	public bool easingFlag;
	
	[SerializeField]
	private Transform cameraPosObs;
	
	private Quaternion wantedRotation;
	private bool startFollow;
	
	private GameHandler mainScript;
	
	private PlayerMovement playerControllerScript;
	
	private bool smoothRotation = true;
	private float rotationDamping = 10.0f; 

	void Start () {
		player = GameObject.Find("Main Player");
		playerCS = player.GetComponent<PlayerMovement>();
		character = player.GetComponent<CharacterController>();
		playerControllerScript = player.GetComponent<PlayerMovement>();
		offset = player.transform.position - transform.position;
	}
	
	void Update () {
		// TransformPoint works in the target's local frame, so with height 5 and distance 10 the
		// point sits 5 up and 10 behind the target, whichever way it faces.
		Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
		if(easingFlag)
		{
			if(playerCS.gameModeFlag)
			{
				// Lerp by deltaTime times damping closes that fraction of the gap each frame, so
				// with damping 5 at 60 fps the camera moves about 8% closer and slows as it nears.
				transform.position = Vector3.Lerp(transform.position, cameraPosObs.position, Time.deltaTime * damping);
			}
			else
				transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

			
			// The y from the Lerp is overwritten, so only x and z ease; the height snaps to 17 in
			// game mode and to 12 otherwise.
			if(playerCS.gameModeFlag)
				transform.position = new Vector3(transform.position.x, 17f, transform.position.z);
			else
				transform.position = new Vector3(transform.position.x, 12f, transform.position.z);

			transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, 5.5f * Time.deltaTime);
		}	
	}


	IEnumerator StartCameraFollow()
	{
		yield return new WaitForSeconds(1f);
		startFollow = true;

	}

}
