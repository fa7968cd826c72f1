/*
 * Gives the zombie model a random texture from zombieTex at start, and deactivates this object
 * once no camera renders it.
 */
using UnityEngine;

public class SetZombieTex : MonoBehaviour {
	
	private int direction;
	private GameObject player; 
	public Texture2D[] zombieTex;
	public GameObject zombieModel;
	
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Main Player");
		direction = -1;
		zombieModel.GetComponent<Renderer>().material.mainTexture = zombieTex[Random.Range(0,zombieTex.Length)];
	}
	
	void OnBecameInvisible()
	{
		gameObject.SetActive(false);
	}
}
