/*
 * Builds the track by placing platform prefabs end to end. Start reads the turn frequency and lays
 * six platforms, and PlayerRange calls CreatePlatformJoin each time the player leaves a
 * DestroyPoint. Each new platform comes from MapPlatform[platformID].MapObj[objarrNo], is placed
 * at the previous platform's JoinPoint and takes that point's rotation. platformID changes between
 * types as platformNo, the count of platforms placed, grows.
 */
using UnityEngine;


/// <summary>
/// Holds the prefab variants of one platform type; objarrNo selects among them.
/// </summary>
[System.Serializable]
public class MapObject
{
	public string name;
	public GameObject[] MapObj = new GameObject[1];
	
}

public class InstantiationScript : MonoBehaviour {
	
	public MapObject[] MapPlatform = new MapObject[1];
	public GameObject[] environment;
	
	private PlayerMovement plMoveCS;
	
	
	/// <summary>
	/// platformNo counts the platforms placed so far, and platformID picks the MapPlatform entry
	/// for the next one.
	/// </summary>
	public int platformNo;
	public int platformID;
	
	
	private Vector3 currentPosition;
	private Vector3 currentRotation;
	
	public GameObject lastPlatform;
	
	
	private int objarrNo;
	
	/// <summary>
	/// Outside the tutorial, each platform whose count is a multiple of this value switches
	/// platformID to 1.
	/// </summary>
	private int generateTurn;
	
	
	private GameHandler mainScript;
	
	private PoolingScript poolingScript;
	
	
	
	// Use this for initialization
	void Start () {
		plMoveCS = GameObject.Find("Main Player").GetComponent<PlayerMovement>();
		mainScript = gameObject.GetComponent<GameHandler>();
		poolingScript = gameObject.GetComponent<PoolingScript>();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		GetTurnFrequency();
		
		for(int i = 0; i < 6; i++)
		{
			CreatePlatformJoin();
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		// With TUTORIAL at 0 and both tutorial flags set, type-1 platforms use variant 0.
		if(PlayerPrefs.GetInt("TUTORIAL") == 0 && PlaceObstaclesScript.finishTutorial && PlaceObstaclesScript.startFlag && platformID == 1)
		{
			objarrNo = 0;
		}
	}
	
	void GetTurnFrequency()
	{
		// The saved Turn count and the TUTORIAL flag set the interval. For example, Turn 4 with
		// TUTORIAL 0 gives 43 to 45, since the int Random.Range excludes its upper bound, and Turn
		// 6 or more gives a fixed 18 or 55.
		if(PlayerPrefs.GetInt("Turn") <= 2)
		{
			if(PlayerPrefs.GetInt("TUTORIAL") == 1)
			{
				generateTurn = Random.Range(35,39);
			}
			if(PlayerPrefs.GetInt("TUTORIAL") == 0)
			{
				Debug.Log("Call0");
				generateTurn = Random.Range(35,39);
			}
		}
		else if(PlayerPrefs.GetInt("Turn") >= 3 && PlayerPrefs.GetInt("Turn") <= 5)
		{
			if(PlayerPrefs.GetInt("TUTORIAL") == 1)
			{
				generateTurn = Random.Range(20,25);
			}
			if(PlayerPrefs.GetInt("TUTORIAL") == 0)
			{
				generateTurn = Random.Range(43,46);
			}
		}
		else 
		{
			if(PlayerPrefs.GetInt("TUTORIAL") == 1)
			{
				generateTurn = 18;
			}
			if(PlayerPrefs.GetInt("TUTORIAL") == 0)
			{
				generateTurn = 55;
			}
		}
	}
	
	public void CreatePlatformJoin()
	{
		// A new variant from 0 to 2 is drawn only while neither tutorial flag is set; otherwise
		// the previous choice is kept.
		if(!PlaceObstaclesScript.finishTutorial && !PlaceObstaclesScript.startFlag)
		{
		    objarrNo = Random.Range(0,3); 
		}
		if( lastPlatform == null )
		{
			// The first platform uses type 0, placed at z -102.5 with no rotation.
			lastPlatform = (GameObject)Instantiate(MapPlatform[0].MapObj[objarrNo], new Vector3(0,0,-102.5f), Quaternion.identity);
			platformNo++;
		}   
		else 
		{
			int id = 0;
			Vector3 platformVector = lastPlatform.transform.FindChild("JoinPoint").position;
			// Zeroing y keeps every platform on the same level.
			platformVector = new Vector3(platformVector.x, 0f, platformVector.z);
			Vector3 lastRotation = lastPlatform.transform.FindChild("JoinPoint").eulerAngles;
	        // When the previous platform's name starts with "New", id 1 is passed to the new
	        // platform's PlaceObstaclesScript.
	        if(lastPlatform.name.Substring(0,3) == "New")
			{
				id = 1;
			}
			else
			{
				id = 0;
			}
			
            lastPlatform = (GameObject)Instantiate(MapPlatform[platformID].MapObj[objarrNo], platformVector, Quaternion.identity);
			lastPlatform.transform.eulerAngles = lastRotation;
			if(id == 1)
			{
			    lastPlatform.transform.FindChild("StartPoint").GetComponent<PlaceObstaclesScript>().id = id;
			}
			platformNo++;
			
			// After a type 1 or type 4 platform, the next type is drawn evenly from 2, 0 and 3.
			if(platformID == 1 ||platformID == 4)
            {
				int rndm = Random.Range(0,3);
				if(rndm == 0)
					platformID = 2;
				if(rndm == 1)
					platformID = 0;
				if(rndm == 2)
					platformID = 3;
			}
			// In the tutorial, the 18th pattern forces a type-1 platform and places the tutorial
			// prefab +20 on z, or +30 on x when lanedirection is set.
			if(poolingScript.tutorialEnabled)
            {
				if(poolingScript.GetPatternOccurence == 18)
				{
					platformID = 1;
				    if(!plMoveCS.lanedirection)
				       poolingScript.CreateTutorialPrefab(lastPlatform.transform.position + new Vector3(0,5.5f,20), false);
				    if(plMoveCS.lanedirection)
				       poolingScript.CreateTutorialPrefab(lastPlatform.transform.position + new Vector3(30f,5.5f,0), true);
				}
			}
            else if(platformNo % generateTurn == 0)
            {
               // With generateTurn 36, platforms 36, 72 and so on switch to type 1.
               platformID = RandomPlatform(new int[] { 1});
            }
		}
	}

	int RandomPlatform(int[] arr)
	{
		// The int Random.Range excludes its upper bound, so every index of arr can be returned.
		return arr[Random.Range(0,arr.Length)];
	}
}
