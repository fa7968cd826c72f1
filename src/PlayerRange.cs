/*
 * Acts on objects that leave this trigger. A DestroyPoint exit adds a platform through
 * InstantiationScript.CreatePlatformJoin and destroys the DestroyPoint's parent 1.5 s later.
 * Obstacles' parents, coins and power-ups are deactivated at once, and zombies are destroyed after
 * 1.5 s.
 */
using UnityEngine;
using System.Collections;

public class PlayerRange : MonoBehaviour {
	
	private InstantiationScript createScript;
	
	void Start () {
		createScript = GameObject.Find("GameManager").GetComponent<InstantiationScript>() ;
	}
	
	void OnTriggerExit(Collider col)
	{
	  if(col.tag == "DestroyPoint")
	  {	
	  	Resources.UnloadUnusedAssets();
	    createScript.CreatePlatformJoin();
	    StartCoroutine(DestroyEnvironment(col.transform.parent.gameObject));
	  }
	  // For obstacle tags the parent is hidden, so the whole group disappears, not just the
	  // collider.
	  if(col.tag == "SlideOb" || col.tag == "Obstacles"|| col.tag == "ObsPattern")
	  {
		 col.transform.parent.gameObject.SetActive(false);
	  }
	  if(col.tag == "Coins")
	  {
		col.gameObject.SetActive(false);
	  }
	  if(col.tag == "Sprinter" || col.tag == "Magnet"|| col.tag == "Shield" || col.tag == "Multiplier" || col.tag == "CoinDouble")
	  {
		  col.gameObject.SetActive(false);
	  }
	   if(col.tag == "Zombie")
	  {
		  StartCoroutine(DisableZombie(col.gameObject));
	  }
	}
	
	 IEnumerator DisableZombie(GameObject zombie)
	{
		yield return new WaitForSeconds(1.5f);
		Destroy(zombie);
	}
	
	IEnumerator DestroyEnvironment(GameObject env)
	{
		yield return new WaitForSeconds(1.5f);
		Destroy(env);
	}
}
