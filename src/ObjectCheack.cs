using UnityEngine;

public class ObjectCheack : MonoBehaviour {

	GameObject parentobs;
	// Use this for initialization
	void Start () {
		parentobs = this.transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Touching an obstacle hides the whole parent, not just this object.
	/// </summary>
	void OnTriggerEnter(Collider hit){
		if (hit.tag == "Obstacles") {

			parentobs.SetActive(false);

		}		
	}
}
