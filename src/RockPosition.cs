using UnityEngine;

public class RockPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		// Only x follows the root; y and z stay fixed every frame.
		this.transform.position = new Vector3(transform.root.transform.position.x,2.93f,-24.05f);
	
	}
}
