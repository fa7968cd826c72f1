/*
 * Turns on a hit particle object (index 0) or a power-up one (index 1) and hides both once a
 * second has passed. A second start within that second does not reset the timer, so both hide one
 * second after the first start.
 */
using UnityEngine;

public class GrabAnimation : MonoBehaviour {
	
	public GameObject[] ParticleObj = new GameObject[1];
	
	public Texture2D[] coinAnimTextures; 
	public Texture2D[] PowerupAnimTextures;
	public Texture2D[] HitAnimTextures;
	
	
	private float timer;
	private bool activeFlag;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	   if(activeFlag)
	   {
		   timer += Time.deltaTime;
		   if(timer >= 1f)
		   {
			  ParticleObj[0].SetActive(false);
			  ParticleObj[1].SetActive(false);
			  timer = 0f;
			  activeFlag = false;
		   }
	   }
	}
	public void StartCoinAnim()
	{
	}
	
	public void StartPowerupAnim()
	{
		ParticleObj[1].SetActive(true);
		activeFlag = true;
	}
	
	public void StartHitAnim()
	{
		ParticleObj[0].SetActive(true);
		activeFlag = true;
	}
}
