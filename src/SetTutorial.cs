/*
 * Trigger left by tutorial prefabs. Each player entry raises PoolingScript's shared trigger count,
 * which picks the roll, jump, right or left prompt on GameHandler. One second later all prompts
 * are hidden and this object is destroyed. From the sixth entry on, nothing is shown and the
 * object stays.
 */
using UnityEngine;

public class SetTutorial : MonoBehaviour {

	private PoolingScript poolingScript;
	private GameHandler mainScript;

	// Use this for initialization
	void Start () {
		poolingScript = GameObject.Find("GameManager").GetComponent<PoolingScript>();
		mainScript = GameObject.Find("GameManager").GetComponent<GameHandler>();
	}

	void OnTriggerEnter (Collider _collider) {
		// Only the player's collider counts.
		if(_collider.tag == "Player") {
			poolingScript.IncreaseTriggerCount();
			if(poolingScript.GetTutorialTriggerCount == 1){
				mainScript.activeRoll();
				Invoke("DisableText" , 1.0f);
			}
			else if(poolingScript.GetTutorialTriggerCount == 2){
				mainScript.activeJump();
				Invoke("DisableText" , 1.0f);
			}
			else if(poolingScript.GetTutorialTriggerCount == 3){
				mainScript.activeRight();
				Invoke("DisableText" , 1.0f);
			}
			else if(poolingScript.GetTutorialTriggerCount == 4 || poolingScript.GetTutorialTriggerCount == 5){
				mainScript.activeLeft();
				Invoke("DisableText" , 1.0f);
			}
		}
	}
	/// <summary>
	/// Hides all four prompts regardless of which was shown, then destroys the trigger so it fires
	/// only once.
	/// </summary>
	private void DisableText(){
		mainScript.deactiveJump();
		mainScript.deactiveLeft();
		mainScript.deactiveRight();
		mainScript.deactiveRoll();
		Destroy(this.gameObject);
	}
}
