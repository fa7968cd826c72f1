/*
 * Turns the collider back into a solid, non-trigger one whenever this component is disabled.
 */
using UnityEngine;
//Sliding

public class SlidingObstacleTriggerScript : MonoBehaviour 
{
	void OnDisable () 
	{
		gameObject.GetComponent <Collider> ().isTrigger = false;
	}

}
