/*
 * Reacts to the player's CharacterController hitting colliders tagged as zombies, checkpoints, the
 * dead line or obstacles. Each tag is tested in its own check, and each works through the
 * PlayerMovement found on Main Player, changing its animation, the game state, sounds and the
 * chasing zombie. A blocking hit while the zombie is visible ends the game. Otherwise the player
 * stumbles, the zombie is moved, and the hit collider becomes a trigger, which a
 * CharacterController no longer collides with.
 */
using UnityEngine;

public class PlayerEvent : MonoBehaviour {

	[SerializeField]
	PlayerMovement PLM;

	CharacterController controller;

	void Start () {
		// Replaces any PLM set in the inspector, so Main Player must exist at start.
		PLM = GameObject.Find("Main Player").GetComponent<PlayerMovement>();
		controller = GetComponent<CharacterController> ();
	}
	
	void Update () {
		
	}
	void OnControllerColliderHit(ControllerColliderHit hit) {
		if (hit.collider.gameObject.tag == "Zombie") {

			PLM.SheackCameraScript.Shake();
			
			// Rolling, kicking, or Sprinter or Invincible in either state slot lets the player
			// pass through the zombie.
			if( PLM.playerAnimation == PlayerAnimations.Roll || PLM.mainScript.playerState == PlayerState.Sprinter || PLM.mainScript.playerStateTwo == PlayerState.Sprinter||
				PLM.mainScript.playerState == PlayerState.Invincible || PLM.mainScript.playerStateTwo == PlayerState.Invincible ||
				PLM.playerAnimation ==  PlayerAnimations.Kick){
				hit.collider.isTrigger = true;
				PLM.audioMngr.ZombieKill(); 
			}
			
			else {
				if (PLM.zombieChase.isZombieVisible) {

					PLM.mainScript.gameState = GameState.GameOver;
					HudManagerScript.hideFlag = true;
					
					PLM.audioMngr.PlayerKill();
					PLM.audioMngr.DragonVoice();
					PLM.playerAnimation = PlayerAnimations.DeadTwo;
				} else {
						PLM.playerAnimation = PlayerAnimations.Hit;
						PLM.audioMngr.PlayerKill();
						PLM.audioMngr.DragonVoice();
						PLM.zombieChase.MoveZombie();
						hit.collider.isTrigger = true;
				}
			}
		}
		
		if (hit.collider.gameObject.tag == "CheackPoint") {
			Debug.Log ("ISCall");
			// Clears a static flag, so the change affects every PlayerMovement and not this player
			// alone.
			PlayerMovement.zombieActive = false;
		}
		
		// Case of hitting by DeadLine
		if(hit.collider.gameObject.tag == "LCollider") {
			PLM.mainScript.gameState = GameState.GameOver;
			HudManagerScript.hideFlag = true;
			
			PLM.audioMngr.PlayerKill();
			PLM.playerAnimation = PlayerAnimations.DeadOne;
			PLM.shiftPoint = true;
			
			// Counts dead-line deaths. GetInt yields 0 for a missing key, so the first death
			// stores 1.
			PlayerPrefs.SetInt("Turn", PlayerPrefs.GetInt("Turn")+1);

			// Only the primary state slot is checked before the shield and tornado objects are
			// hidden and the character is shown again.
			if(PLM.mainScript.playerState == PlayerState.Sprinter || PLM.mainScript.playerState == PlayerState.Invincible) {
				PLM.shieldPowerGO.SetActive (false);
				PLM.tornedo.SetActive(false);
				PLM._character.gameObject.SetActive(true);
			}
		}
		
		// Case of hitting by Obstacles
		if(hit.collider.gameObject.tag == "Obstacles") {
			PLM.SheackCameraScript.Shake();

			if(PLM.mainScript.playerState == PlayerState.Invincible ||PLM.mainScript.playerStateTwo == PlayerState.Invincible||
				PLM.mainScript.playerState == PlayerState.Sprinter ||PLM.mainScript.playerStateTwo == PlayerState.Sprinter) {
				// Disables the obstacle's parent, so the whole obstacle disappears and not just
				// its collider.
				hit.collider.transform.parent.gameObject.SetActive(false);
			}
			else {
				if (PLM.zombieChase.isZombieVisible) {
					PLM.audioMngr.DragonVoice();
					PLM.mainScript.gameState = GameState.GameOver;
					HudManagerScript.hideFlag = true;

					PLM.audioMngr.PlayerKill();
					PLM.playerAnimation = PlayerAnimations.DeadTwo;
					PLM.blobShadow.SetActive (false);

					// Any parent name other than the two listed is logged as a stone.
					if (hit.transform.parent.name == "Drum")
						PLM.clickManagerScript.mNerdFlurry.LogEvent ("Obstacle hit by Drum", false);

					else if (hit.transform.parent.name == "BarricadeSmall_1")
						PLM.clickManagerScript.mNerdFlurry.LogEvent ("Obstacle hit by small Barricade", false);

					else 
						PLM.clickManagerScript.mNerdFlurry.LogEvent ("Obstacle hit by stone", false);

				} else {
					PLM.audioMngr.DragonVoice();
					PLM.audioMngr.PlayerKill();
					PLM.playerAnimation = PlayerAnimations.Hit;
					PLM.grabAnimationGo.SetActive(true);
					PLM.grabAnimationGo.GetComponent<GrabAnimation>().StartHitAnim();
					PLM.zombieChase.MoveZombie();
					hit.collider.isTrigger = true;
				}
			}
		}
		
		// Case of Player hit after using Jumping Abiliity
		if(PLM.playerAnimation == PlayerAnimations.Jump && PLM.isJumping)
			PLM.isJumping = false;

	}
}
