using UnityEngine;

public class TornadoBehaviour : MonoBehaviour {

	public Texture2D[] tex;
	
	private GameHandler mainScript;
	
	// Use this for initialization
	void Start () {
		mainScript = GameObject.Find("GameManager").GetComponent<GameHandler>() ;
		
	}
	
	void OnEnable()
	{
	}
	
	
			
	// Update is called once per frame
	void Update () {
      // Spins at 250 degrees per second around the local Z axis.
      transform.Rotate(Vector3.forward * Time.deltaTime * 250);
	}
}
