using UnityEngine;

public class DestroyTurnZombie : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(Collider hit){
		if(hit.tag == "Zombie"){
			Destroy(hit.gameObject);
		}

		if(hit.tag == "Obstacles"){
			// Obstacles are hidden through their parent, so each one needs a parent transform.
			hit.transform.parent.gameObject.SetActive(false);
		}

	}


}
