/*
 * Runs a two-image splash. Start launches the await coroutine by name, which shows tex[0] and then
 * tex[1] on splashGo's UITexture, one second each, and then loads the templeRun scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScript : MonoBehaviour {

    public GameObject splashGo;
    public Texture2D[] tex;
	
	public static AndroidJavaClass mShareContext;
	//Androidのカレントアクティビティ
	public static AndroidJavaObject mCurrentActivity = null;


	// Use this for initialization
	void Start () {

        StartCoroutine("await");
		
	} //start

	public IEnumerator await()
    {
        splashGo.GetComponent<UITexture>().mainTexture = tex[0];

        yield return new WaitForSeconds(1f);

        splashGo.GetComponent<UITexture>().mainTexture = tex[1];

        yield return new WaitForSeconds(1f);

		Application.LoadLevel("templeRun");
    }

} //end
