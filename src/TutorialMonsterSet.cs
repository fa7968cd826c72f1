using UnityEngine;

public class TutorialMonsterSet : MonoBehaviour {

	[SerializeField]
	private GameObject emptyObs;

	[SerializeField]
	private GameObject monsterObs;

	/// <summary>
	/// Replaces the zombie with emptyObs; needs PlaceObstaclesScript on this object.
	/// </summary>
	void Awake () {
		this.GetComponent<PlaceObstaclesScript>().zombie = emptyObs;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
