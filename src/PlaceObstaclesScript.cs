/*
 * Fills a track segment with content the first time it becomes visible. PoolingScript supplies the
 * pooled objects and the counters that decide what goes where. On Start each instance bumps the
 * shared pattern counter. If the tutorial is on, that counter picks a fixed tutorial layout
 * instead. On visibility, GameHandler's shared zombie-platform and power-up timing fields decide
 * whether zombies and a power-up appear. PoolingScript's empty-lane counter then picks nothing, a
 * coin pattern, an obstacle, or an obstacle plus a coin row. The player's lanedirection chooses
 * whether lane offsets lie along x or along z.
 */
using UnityEngine;

public class PlaceObstaclesScript : MonoBehaviour {

	public GameObject _checkPoint;
	public GameObject zombie;
	public int id;
	/// <summary>
	/// Static, so it is shared by every segment; the tutorial sets it true at pattern 6 and false
	/// at pattern 22.
	/// </summary>
	public static bool startFlag = false;
	private PlayerMovement plMoveCS;
	private bool laneFlag = false;
	private InstantiationScript createScript;
	private int zombieCount;
	private GameHandler mainScript;
	private int count;
	private GameObject gameMngr;
	private PoolingScript poolingScript;
	private bool Flag = false;
	private float timer = 0;
	private int powerUpTime;
	/// <summary>
	/// Lane offsets indexed left, centre, right; index 0 and 2 give the outer lanes used by the
	/// tutorial layouts.
	/// </summary>
	private float[] _changePlayerPosX = new float[3] { -5.5f , 0.0f , 5.5f };
	public static bool finishTutorial = false;
	void Start () {
		plMoveCS = GameObject.Find("Main Player").GetComponent<PlayerMovement>();
		gameMngr = GameObject.Find("GameManager");
		mainScript = gameMngr.GetComponent<GameHandler>();
		poolingScript = gameMngr.GetComponent<PoolingScript>();
		createScript = gameMngr.GetComponent<InstantiationScript>();
		// Every segment increments the shared counter here, so GetPatternOccurence below is this
		// segment's ordinal since the counter was last reset.
		poolingScript.SetPatternOccurence();
		// Random.Range on ints excludes the upper bound, so after 120 seconds each zombie platform
		// gets 1 or 2 zombies, and before that exactly 1.
		if (mainScript.timeCounter < 120)
		zombieCount = 1;
		else
		zombieCount = Random.Range(1 , 3);
		if (poolingScript.tutorialEnabled){
			StartTutorial();
		}
	}

	void Update()
	{
		timer += 1.0f * Time.deltaTime;
	}

	/// <summary>
	/// Hides this segment's own mesh. Then, only for pattern counts 6, 9, 12, 15, 22 and 24, it
	/// places a scripted layout; every other count adds nothing here.
	/// </summary>
	private void StartTutorial(){
		gameObject.GetComponent<Renderer>().enabled = false;
		// Pattern 6 blocks all three lanes with zombies and raises both static tutorial flags.
		if(poolingScript.GetPatternOccurence == 6){
			startFlag = true;
			finishTutorial = true;
			// Unturned track: lanes offset along x and the tutorial prefab 60 units back on z;
			// e.g. the left zombie sits at checkpoint + (-5.5, 0, 0).
			if(!plMoveCS.lanedirection ){
				Instantiate(zombie , _checkPoint.transform.position + new Vector3(_changePlayerPosX[0] , 0, 0) , _checkPoint.transform.rotation);
				Instantiate(zombie , _checkPoint.transform.position  , _checkPoint.transform.rotation);
				Instantiate(zombie , _checkPoint.transform.position + new Vector3(_changePlayerPosX[2] , 0, 0 ) , _checkPoint.transform.rotation);
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(0, 5.5f, -60.0f) , false);
			}
			// Turned track: lanes offset along z instead, and the prefabs are placed ahead on x
			// with PoolingScript's rotated variant.
			if(plMoveCS.lanedirection ){
				Instantiate(zombie , _checkPoint.transform.position + new Vector3(0 , 0, _changePlayerPosX[0]) , _checkPoint.transform.rotation);
				Instantiate(zombie , _checkPoint.transform.position  , _checkPoint.transform.rotation);
				Instantiate(zombie , _checkPoint.transform.position + new Vector3(0, 0, _changePlayerPosX[2]) , _checkPoint.transform.rotation);
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(60.0f, 5.5f,0), true);
				// Only the turned branch adds the second tutorial prefab, 100 units beyond the
				// first.
				poolingScript.CreateTutorial2Prefab(_checkPoint.transform.position + new Vector3(160.0f, 5.5f,0), true);
			}
		}
		else if(poolingScript.GetPatternOccurence == 9){
			if(!plMoveCS.lanedirection ){
				poolingScript.PlaceObstacleForTutorial(10 , _checkPoint.transform.position + new Vector3(_changePlayerPosX[0] , 0, 0) , false);
				poolingScript.PlaceObstacleForTutorial(11 , _checkPoint.transform.position , false);
				poolingScript.PlaceObstacleForTutorial(14 , _checkPoint.transform.position + new Vector3(_changePlayerPosX[2] , 0, 0 ) , false );
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(0, 5.5f, -50.0f) , false);
			}
			if(plMoveCS.lanedirection ){
				poolingScript.PlaceObstacleForTutorial(10 , _checkPoint.transform.position + new Vector3(0  , 0, _changePlayerPosX[0]) , true);
				poolingScript.PlaceObstacleForTutorial(11 , _checkPoint.transform.position , true);
				poolingScript.PlaceObstacleForTutorial(14 , _checkPoint.transform.position + new Vector3(0, 0, _changePlayerPosX[2]) , true);
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(60.0f, 5.5f,0) , true);
				
			}
		}
		else if(poolingScript.GetPatternOccurence == 12){
			if(!plMoveCS.lanedirection ){
				poolingScript.PlaceObstacleForTutorial(9 , _checkPoint.transform.position + new Vector3(_changePlayerPosX[0] , 0, 0) , false);
				poolingScript.PlaceObstacleForTutorial(4 , _checkPoint.transform.position , false);
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(0, 5.5f, -50.0f) , false);
			}
			if(plMoveCS.lanedirection ){
				poolingScript.PlaceObstacleForTutorial(9 , _checkPoint.transform.position + new Vector3(0  , 0, _changePlayerPosX[0]) , true);
				poolingScript.PlaceObstacleForTutorial(4 , _checkPoint.transform.position , true);
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(50.0f, 5.5f,0) , true);
			}
		}
		else if(poolingScript.GetPatternOccurence == 15){
			if(!plMoveCS.lanedirection){
				poolingScript.PlaceObstacleForTutorial(13 , _checkPoint.transform.position , false);
				poolingScript.PlaceObstacleForTutorial(1 , _checkPoint.transform.position + new Vector3(_changePlayerPosX[2] , 0, 0 ) , false );
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(0, 5.5f, -50.0f) , false);
			}
			if(plMoveCS.lanedirection){
				poolingScript.PlaceObstacleForTutorial(13 , _checkPoint.transform.position , true);
				poolingScript.PlaceObstacleForTutorial(1 , _checkPoint.transform.position + new Vector3(0, 0, _changePlayerPosX[2]) , true);
				poolingScript.CreateTutorialPrefab(_checkPoint.transform.position + new Vector3(50.0f, 5.5f,0) , true);
			}
		}
		else if(poolingScript.GetPatternOccurence == 22){
			if(!plMoveCS.lanedirection){
				
			}
			if(plMoveCS.lanedirection){
				poolingScript.tutorialEnabled = false;
				finishTutorial = false;
				startFlag = false;
				poolingScript.DisableTutorial();
			}
		}
		else if(poolingScript.GetPatternOccurence == 24){
			if(!plMoveCS.lanedirection){
				poolingScript.countPatternInterval = 0;
				poolingScript.triggerCount = 0;
			}
		}
	}



	/// <summary>
	/// Content spawns only when timeCounter exceeds 1 second and id is not 1. It fires on this
	/// instance's first such visibility and only from the second segment onward.
	/// </summary>
	void OnBecameVisible(){
		if(mainScript.timeCounter > 1.0f && id!=1){
			count = count + 1;
			if(count == 1 && poolingScript.GetPatternOccurence > 1 ){
					if(mainScript.timeCounter > 30.0f){
						// The first segment past 30 seconds anchors zombie spawning to the current
						// platform number.
						if(!mainScript.isZombiePlaced){
							mainScript.generateZombiePlat = createScript.platformNo;
							mainScript.isZombiePlaced = true;
						}
						// If the anchor has fallen more than 3 platforms behind (anchor 10,
						// platform 14), it snaps to the current platform so zombies spawn here.
						if(createScript.platformNo - mainScript.generateZombiePlat > 3)
							mainScript.generateZombiePlat = createScript.platformNo;
						// Zombies are spaced along forward at 14 - 45*i, so i = 0 sits at +14 and
						// i = 1 at -31, each in a random lane.
						if(mainScript.generateZombiePlat == createScript.platformNo){
							for(int i = 0 ; i < zombieCount  ; i++){
								Instantiate(zombie , _checkPoint.transform.position + _checkPoint.transform.forward * ( 14 - ( i * 45 ) ) + (_checkPoint.transform.right *(poolingScript._obstaclePos[Random.Range(0, 3)])) + new Vector3(0 , 0 , 0) , 
								            _checkPoint.transform.rotation);
							}
							// The next zombie platform is 2 or 3 ahead, since the int Random.Range
							// excludes 4.
							mainScript.generateZombiePlat += Random.Range(2 , 4);
						}
					}
					
					// The power-up goes 22 units ahead in lane _numIdx, which still holds the lane
					// of the obstacle placed before this call.
					if(mainScript.timeCounter > mainScript.nextPowerupTime){
						poolingScript.SelectAndPlacePowerUps(_checkPoint.transform.position + _checkPoint.transform.forward * 22 + _checkPoint.transform.right * 
						                          (poolingScript._obstaclePos[poolingScript._numIdx]) + new Vector3(0,1.0f, 0) , _checkPoint.transform.rotation);
						// The next gap is timeIncrement + 5 or + 10 seconds; e.g. at timeCounter
						// 40 with increment 0 the next power-up is due at 45 or 50.
						if(Random.value > 0.5){
							mainScript.nextPowerupTime = mainScript.timeCounter +7.0f + mainScript.timeIncrement - 2.0f;
						}
						else{
							mainScript.nextPowerupTime = mainScript.timeCounter +7.0f + mainScript.timeIncrement + 3.0f;
						}
						mainScript.timeIncrement = 0;
					}
					// Counted on every qualifying segment, whether or not a power-up was placed.
					poolingScript.CountPowerUpOccurences();
					// A quantity of 1 takes SelectAndPlaceObstacles' default spacing: one obstacle
					// 15 units behind the checkpoint.
					int laneCount = 1;
					// Checks run in order 7, 5, 2, so 14 gives nothing, 10 a coin pattern, 4 one
					// obstacle, and 0 or 3 an obstacle plus five coins.
					if( poolingScript.FetchEmptyLane >0 && poolingScript.FetchEmptyLane%7 == 0){
						// no lane avaiable
					}
					else if(poolingScript.FetchEmptyLane >0 && poolingScript.FetchEmptyLane%5 == 0){
						// The pattern goes in the lane of the last obstacle placed, as power-ups do.
						poolingScript.PlaceCoinPattern(_checkPoint.transform.position + _checkPoint.transform.right * poolingScript._obstaclePos[poolingScript._numIdx] , _checkPoint.transform.rotation);
					}
					else if(poolingScript.FetchEmptyLane >0 && poolingScript.FetchEmptyLane%2 == 0){
						poolingScript.SelectAndPlaceObstacles(laneCount , _checkPoint);
					}
					else{
						poolingScript.SelectAndPlaceObstacles(laneCount , _checkPoint);
						poolingScript.SelectAndPlaceCoins(5 , _checkPoint , 20);
					}	
					// Incremented after the choice, so the next segment reads the next value.
					poolingScript.CountEmptyLane();
			}
		}
	}
}
