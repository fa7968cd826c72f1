/*
 * Moves a pursuer 100 units along world x through its CharacterController each time MoveZombie is
 * called, and two seconds after a first call puts it back at its stored idle spot unless the run
 * is over. A call while it is already visible only re-anchors the rock marker to the player and
 * shifts the pursuer again. PlayerMovement calls MoveZombie on a survivable hit and reads
 * isZombieVisible, so a second hit inside that window ends the run. Update meanwhile eases a rock
 * child toward its anchor.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public partial class ChasingZombie : MonoBehaviour 
{

	Vector3 maxPos;
	Vector3 minPos;
	/// <summary>
	/// Captured in Start before MoveZombie runs, so BackToIdleTime returns the pursuer to its spawn
	/// position.
	/// </summary>
	Vector3 IdlePos;
	CharacterController controller;

	public bool isZombieVisible = false;
	public GameObject drumMob;
	public GameObject virtualMob;
	GameHandler mainScript;
	public GameObject RockPosPlayer, Rock1st, RockArr;
	float RockDis;
	void Start () 
	{
		ChaseStart();
		mainScript =  GameObject.Find("GameManager").GetComponent<GameHandler>();
		controller = GetComponent<CharacterController>();
		IdlePos = transform.position;
		drumMob.SetActive(false);
		RockPosPlayer = transform.FindChild("ArrowContaner/RockGeneratorDist").gameObject;

		RockArr = transform.FindChild("ArrowContaner/RockGeneratorDist/Rock1").gameObject;
        RockArr.GetComponent<Renderer>().enabled = false;
		
		MoveZombie();
	}
	
	void Update () 
	{
		ChaseUpdate();
		// The player-to-anchor distance picks the rate. At 50 units or more the rock is shown and
		// covers 3.5×dt of the gap per frame; closer, it covers 10×dt.
		RockDis =Vector3.Distance (GameObject.FindGameObjectWithTag ("Player").transform.position, RockPosPlayer.transform.position);
		if (isZombieVisible) 
		{
					if (RockDis >= 50) {
								RockArr.GetComponent<Renderer> ().enabled = true;

								RockArr.transform.position = Vector3.Lerp (RockArr.transform.position, RockPosPlayer.transform.position, Time.deltaTime * 3.5f);
						} else {
								RockArr.transform.position = Vector3.Lerp (RockArr.transform.position, RockPosPlayer.transform.position, Time.deltaTime * 10);
						}
					// Hidden once it is within 1 unit of the anchor or has passed it along x.
					if (RockDis <= 1 || RockArr.transform.position.x > RockPosPlayer.transform.position.x) {
								RockArr.GetComponent<Renderer> ().enabled = false;
				}
		} 
	}

	public void MoveZombie()
	{
		ChaseMoveZombie();
		if(!isZombieVisible)
		{
			drumMob.SetActive(true);
			isZombieVisible = true;

			controller.enabled = true;
			controller.Move(new Vector3( 100.0f, 0.0f, 0.0f));
			GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().gravity = 1400f;
			GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().moveDirection = new Vector3(-0.2f, GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().moveDirection.y, 0.2f);
			StartCoroutine(HidevirtualObject());
            StartCoroutine("BackToIdleTime");
		}
		else
		{
						Debug.Log("Reset the first");
			RockPosPlayer.transform.position = GameObject.FindWithTag("Player").transform.position;
			controller.Move(new Vector3( 100.0f, 0.0f, 0.0f));
		}
	}

	
	IEnumerator BackToIdleTime()
	{
		yield return new WaitForSeconds(2);
		// If the run ended during the wait, the pursuer stays visible where it is.
		if(mainScript.gameState != GameState.GameOver)
		{
			transform.position=IdlePos;
			drumMob.SetActive(false);
			isZombieVisible = false;
		}

		
	}
	IEnumerator HidevirtualObject()
	{
		yield return new WaitForSeconds(0.2f);
		virtualMob.SetActive(false);
	}
	void OnTriggerEnter(Collider _collider)
	{

		
		if(_collider.tag == "BarricadeJump")
		{
			if(isZombieVisible)
			{
				Destroy(_collider.gameObject,2.0f);
			}
		}
        if(_collider.tag == "DragonTut")
        {
            controller.Move(new Vector3(90.0f, 0.0f, 0.0f));
        }
	}

}
