/*
 * Drives a chaser that follows the player. ChaseStart resets its state and looks up the player,
 * its TitleAnimeEvent and PlayerMovement, and the GameHandler; ChaseUpdate relies on those
 * references, so it must run after ChaseStart. Nothing moves until titleAni.popFlag is set. While
 * hud.startFlag holds, a timer drives the intro in DragonStartEvent, which switches on the
 * movement flags one by one. After that the chaser trails the player at backDistance, which
 * shrinks for a while after ChaseMoveZombie reports a hit.
 */
using UnityEngine;
using System.Collections;

public partial class ChasingZombie : MonoBehaviour {
	
	[SerializeField]
	private Vector3 newAngle;
	
	private testMove moveCS;
	
	[SerializeField]
	private AudioSource Ads;
	
	[SerializeField]
	private Transform[] target = new Transform[1];

	public float EASING = 1f;
	
	[SerializeField]
	private HudManagerScript hud;
	
	[SerializeField]
	private float speed = 1;
	
	/// <summary>
	/// Index 0 trails the player, 1 matches its rotation and 2 pushes the chaser forward;
	/// ChaseUpdate applies each flag on its own.
	/// </summary>
	private bool[] moveFlag = new bool[3];
	
	private GameObject player;
	private Vector3 offset;
	public float backDistance;
	private float timer;

	public bool hit = false;

	public bool SoundFlag = false;
	
	private PlayerMovement playerControllerScript;
	
	public Transform finalPos;
	
	private Vector3 velocity;
	
	private TitleAnimeEvent titleAni;

	void ChaseStart () {
		moveFlag[0] = false;
		moveFlag[1] = false;
		moveFlag[2] = false;
		moveCS = GetComponent<testMove>();
		SoundFlag = false;
		backDistance = 20f;
		isZombieVisible = true;
		
		player = GameObject.Find("Main Player");
		titleAni = player.GetComponent<TitleAnimeEvent>();
		playerControllerScript = player.GetComponent<PlayerMovement>();
		
		
		mainScript = GameObject.Find("GameManager").GetComponent<GameHandler>();
		offset = player.transform.position - transform.position;
	}
	
	void ChaseUpdate () {
		
		
		if(titleAni.popFlag)
		{
			if(hud.startFlag && !HudManagerScript.retryFlag)
			{
				
				timer += 1 * Time.deltaTime;
				DragonStartEvent();
			}
			
			
			// The goal is backDistance behind the player along its facing, raised 4.71; a player
			// at z 100 facing +z with backDistance 20 gives z 80.
			Vector3 relativePos = player.transform.position + (player.transform.forward * -backDistance) + new Vector3(0,4.71f,0);
			
			if(moveFlag[0])
			{
				transform.position = Vector3.Lerp(transform.position, relativePos, 15 * Time.deltaTime);
			    transform.position = new Vector3(transform.position.x, 3.93f, transform.position.z);
			}
			if(moveFlag[1])
			{
				transform.rotation = Quaternion.Slerp(transform.rotation, player.transform.rotation, Time.deltaTime * speed);
			}
			if(moveFlag[2])
			{
				transform.Translate(0,0,50 * Time.deltaTime);
			}
			
			// With no hit and the chaser on screen, the distance grows toward 40 at 6 per second;
			// after a hit it closes to 25 at 9 per second, or to 10 at 15 per second in game mode.
			if(isZombieVisible && !hit)
				backDistance = Mathf.MoveTowards(backDistance, 40f, Time.deltaTime * 6f);
			if(hit)
			{

				if(!playerControllerScript.gameModeFlag)
				{
					backDistance = Mathf.MoveTowards(backDistance, 25f, Time.deltaTime * 9f);	
				}
				else
				{
					backDistance = Mathf.MoveTowards(backDistance, 10f, Time.deltaTime * 15f);
				}
					

			}
			
			// On game over the chaser moves at 10 units per second to a point 6 above the player,
			// either 8 behind it or, when the animation is DeadTwo, 15 ahead of it.
			if(mainScript.gameState == GameState.GameOver)
			{
				Vector3 gameOverPos;
				Vector3 sideToSide;
				if(playerControllerScript.playerAnimation != PlayerAnimations.DeadTwo)
				{	
					gameOverPos = player.transform.position + new Vector3(0,6f,0) - player.transform.forward * 8f;
				}
				else
				{
					gameOverPos = player.transform.position + new Vector3(0,6f,0) + player.transform.forward * 15f;
				}
				sideToSide = Vector3.right * 5f;
				transform.position = Vector3.MoveTowards(transform.position, gameOverPos, 10f * Time.deltaTime);
			}
			
			
		}
		
	}
	
	void DragonStartEvent()
	{
		// Up to 0.8 s the sound plays while the chaser turns toward target[1] and eases toward
		// target[0]. From 1 s it starts matching the player's rotation, and from 1.2 s it moves
		// forward. Past 2.8 s forward motion stops, trailing begins and hud.startFlag is cleared,
		// which ends the calls from ChaseUpdate.
		if(timer <= 0.8f)
		{
			Ads.enabled = true;
			
			transform.rotation = Quaternion.Slerp(transform.rotation, target[1].transform.rotation, Time.deltaTime * speed);
			
			Vector3 targetDir = target[0].position - transform.position;
            // The step is proportional to the remaining offset, so with EASING 1 at 60 fps about
            // 1/60 of the gap is covered each frame.
            Vector3 delta = targetDir * EASING * Time.deltaTime;
            transform.position += delta;
		}
		if(timer < 1.2f && timer >= 1f)
		{
			moveFlag[1] = true;
		}
		if(timer < 1.5f && timer >= 1.2f)
		{
			moveFlag[2] = true;
		}
		if(timer > 2.8f)
		{
			moveFlag[2] = false;
			moveFlag[0] = true;
			Ads.enabled = false;
			hud.startFlag = false;
		}
	}

	IEnumerator ChangeVelocity()
	{
		yield return new WaitForSeconds(3.5f);
		// Clearing hit lets backDistance grow back toward 40.
		hit = false;
	}

	void OnBecameVisible()
	{
	    isZombieVisible = true;
	}

    void OnBecameInvisible()
	{
	    isZombieVisible = false;
	}

	public void ChaseMoveZombie()
	{
		hit = true;
		// A new hit restarts the 3.5 s, so an earlier hit's wait cannot clear it early.
		StopCoroutine("ChangeVelocity");
		StartCoroutine("ChangeVelocity");
	}
}
