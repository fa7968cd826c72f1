/*
 * Keeps pre-built pools of obstacles, power-ups, coins, coin patterns, a tree and lukaPoolArr
 * objects. Placing an item means finding an inactive instance, moving it and activating it; any
 * inactive instance counts as free. When no free instance exists, the request is dropped. Counters
 * for pattern ordinal, empty-lane cycle, power-up occurrences and tutorial triggers are kept here
 * for PlaceObstaclesScript and SetTutorial. _numIdx records the lane of the last pooled obstacle.
 * Awake reads the tutorial status from ScoreHandler on the same GameObject.
 */
using UnityEngine;
using System;

public class PoolingScript : MonoBehaviour
{

	private GameHandler mainScript;
	public GameObject[] _coinPool;
	public GameObject _coinPrefab;
	/// <summary>
	/// Only read in Awake to size and fill the pool, so changing it afterwards does not resize the
	/// pool.
	/// </summary>
	public int _coinsToCreateInPool = 10;
	private HideBannerScript hide;
	private int countEmptyInterval;
	public int countPatternInterval;
	private int powerUpCount;
	/// <summary>
	/// Index into _obstaclePos of the lane last chosen by FetchPreviousIndex; other scripts place
	/// power-ups and coin patterns in this lane.
	/// </summary>
	public int _numIdx;
	/// <summary>
	/// Centre, then the two side lanes.
	/// </summary>
	public float[] _obstaclePos = new float[3]{ 0.0f, -5.5f, 5.5f};
	public GameObject[] _obstaclePoolArr;
	public GameObject[] _powerUpsPoolArr;
	private int powerUpsIdx;
	public GameObject _middleTree;
	public GameObject[] coinPatternArr;
	private int patternIdx;
	public GameObject[] lukaPoolArr;
	private GameObject[] obstaclePatternPool;
	public bool tutorialEnabled;
	public GameObject tutorialPrefab;
	public GameObject tutorial2Prefab;
	public int triggerCount = 0;
	private ScoreHandler scoreManager;
	/// <summary>
	/// When false, SelectAndPlaceObstacles places nothing.
	/// </summary>
	public bool offFlag = true;
	/// <summary>
	/// Runs before any Start, so segments can bump the pattern counter and read tutorialEnabled.
	/// Requires GameHandler and ScoreHandler on this GameObject.
	/// </summary>
	void Awake()
	{
		mainScript = gameObject.GetComponent<GameHandler>();
		_coinPool = new GameObject[_coinsToCreateInPool];
		CreateCoinsOnce();
		countEmptyInterval = 0;
		scoreManager = this.gameObject.GetComponent<ScoreHandler>();
		// PlayerPrefs returns 0 for a missing key, so a fresh install starts with the tutorial; a
		// nonzero status leaves the inspector value unchanged.
		if(scoreManager.GetTutorialStatus() == 0)
		tutorialEnabled = true;
	}

	public void DisableTutorial(){
		scoreManager.SetTutorialOnStart(1);
	}

	// CREATING THE COIN POOL
	void CreateCoinsOnce()
	{
		for (int i = 0; i < _coinsToCreateInPool; i++)
		{
			_coinPool[i] = Instantiate(_coinPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			_coinPool[i].SetActive(false);
		}
	}

	// ACTIVATE COINS AND PLACE IN SCENE IF NOT ALREADY ACTIVE
	void ActivateCoins(Vector3 _coinPos , GameObject target)
	{
		// Takes the first inactive coin; when all are active the coin is not placed.
		foreach (GameObject _gObj in _coinPool)
		{
			if (_gObj.activeSelf == false)
			{ 
				_gObj.SetActive(true);
				_gObj.GetComponent<CoinsBehaviour>().ActivateObject(_coinPos , target);
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first inactive obstacle in array order, or null when every obstacle is active.
	/// </summary>
	GameObject SelectFromPool()
	{
		int _idx = 0;
		for (_idx = 0; _idx <  _obstaclePoolArr.Length; _idx++)
		{
			if (_obstaclePoolArr[_idx].activeSelf == false)
			{
				break;
			}
		}
		return _idx < _obstaclePoolArr.Length ? _obstaclePoolArr[_idx] : null;
	}

	// Setting the retrieved object true; with none free, the request is dropped.
	void SetObjectInScene(GameObject _gObj, Vector3 _pos , GameObject go)
	{
		if (_gObj == null) return;
		// Re-rolls the lane first, so two consecutive pooled obstacles never share a lane.
		FetchPreviousIndex(_gObj);
		_gObj.transform.position = _pos + (go.transform.right * _obstaclePos[_numIdx]);
		_gObj.transform.rotation = go.transform.rotation;
		_gObj.SetActive(true);
	}

	// PLACING COINS
	public void SelectAndPlaceCoins(int quantity , GameObject coinPos , float zDist)
	{
		// One random lane is drawn for the whole row of coins.
		Vector3 _pos = coinPos.transform.right * _obstaclePos[UnityEngine.Random.Range(0,3)];
		for (int i = 0; i < quantity; i++)
		{
			// With quantity 5 and zDist 20, the start is (20 + 1 - 5) / 2 = 8 and the step 20 / 5
			// = 4, so offsets are 8, 4, 0, -4, -8, raised 1 unit.
			ActivateCoins(coinPos.transform.position + _pos + new Vector3(0,1 , 0) + (coinPos.transform.forward) * ((zDist+1 - quantity)/2 - (zDist / quantity) * i ) , coinPos );
		}
	}

	public void SelectAndPlaceObstacles(int quantity , GameObject _obsPos )
	{
		// Offset is factor * d * i - d: quantity 3 uses d 16.5 (-16.5, 0, 16.5); quantity 2 uses d
		// 14.5 (-14.5, 14.5); other counts use factor 0, so each lands at -15.
		int _factor = 0;
		float _distIncrementFactor = 0f;
		if (quantity == 3)
		{
			_factor = 1;
			_distIncrementFactor = 1.5f;
		}
		else if (quantity == 2)
		{
			_factor = 2;
			_distIncrementFactor = -0.5f;
		}
		for (int i = 0; i < quantity; i++)
		{
			if(offFlag)
			SetObjectInScene(SelectFromPool(), _obsPos.transform.position + _obsPos.transform.forward * ((( _factor * (15 + _distIncrementFactor) * i) - (15 + _distIncrementFactor )) ) , _obsPos);
		}
	}

	GameObject SelectPowerUpsFromPool()
	{
		// While either player state is Invincible or Sprinter, slots 0 and 4 are excluded from the
		// draw.
		int[] restrictedIdx = new int[3]{ 1, 2, 3 };
		int[] allIdx = new int[5]{0, 1, 2, 3 , 4};
		int[] candidateIdx =  new int[0];
		if( mainScript.playerState == PlayerState.Invincible || mainScript.playerStateTwo == PlayerState.Invincible ||
		   mainScript.playerState == PlayerState. Sprinter || mainScript.playerStateTwo == PlayerState. Sprinter  )
		    candidateIdx = restrictedIdx;
		else 
			candidateIdx = allIdx;
		// With every candidate active there is nothing to draw, and the request is dropped.
		if (Array.TrueForAll(candidateIdx, i => _powerUpsPoolArr[i].activeSelf))
			return null;
		int randomNum =  RandomNumber(candidateIdx);
		// Redraws until it hits an inactive slot; this ends because the check above ensures one
		// exists.
		while (_powerUpsPoolArr[ randomNum].activeSelf == true )
		{
			randomNum = RandomNumber(candidateIdx);
		}
		return _powerUpsPoolArr[randomNum];
	}

	public void SelectAndPlacePowerUps(Vector3 _obsPos , Quaternion rotationAngle)
	{
		PlaceObjectAtPoint(SelectPowerUpsFromPool(), _obsPos , rotationAngle);
	}
	
	void PlaceObjectAtPoint(GameObject _gObj, Vector3 _pos , Quaternion rotationAngle)
	{
		if (_gObj == null) return;
		_gObj.transform.position = _pos;
		_gObj.transform.rotation = rotationAngle;
		_gObj.SetActive(true);
	}

	/// <summary>
	/// Uses the caller's position and rotation exactly, with no lane offset, and leaves _numIdx
	/// unchanged.
	/// </summary>
	public void PutObstaclesOnHill(Vector3 _obsPos , Quaternion _rotation)
	{
		PlaceRotatedObjectAtPoint(SelectFromPool(), _obsPos , _rotation);
	}

	void PlaceRotatedObjectAtPoint(GameObject _gObj, Vector3 _pos , Quaternion _rotation)
	{
		if (_gObj == null) return;
		_gObj.transform.position = _pos;
		_gObj.transform.rotation = _rotation;
		_gObj.SetActive(true);
	}

	public void PlaceTreeInEnvironment(Vector3 pos , Quaternion rotationAngle){
		// A single shared tree, skipped while it is already in the scene.
		if(!_middleTree.activeSelf){
			_middleTree.transform.position = pos;
			_middleTree.transform.rotation = rotationAngle;
			_middleTree.SetActive(true);
		}
	}
	
	void PlaceMysteryBox(Vector3 pos){
	}

	public void PlaceCoinPattern(Vector3 pos , Quaternion patternRot){
		foreach(GameObject _gObj in coinPatternArr){
			if(!_gObj.activeSelf){
				_gObj.transform.position = pos;
				_gObj.transform.rotation = patternRot;
				_gObj.SetActive(true);
				break;
			}
		}
	}

	public void PlaceLukaInEnvironment(Vector3 pos , Quaternion rotationAngle){
		foreach(GameObject _gObj in lukaPoolArr){
			if(!_gObj.activeSelf){
				_gObj.transform.position = pos;
				_gObj.transform.rotation = rotationAngle;
				_gObj.SetActive(true);
				break;
			}
		}	
	}
	
	/// <summary>
	/// Addresses one pool slot directly. The -90 degree turn is applied relative to the slot's
	/// current rotation, not as an absolute angle.
	/// </summary>
	public void PlaceObstacleForTutorial(int obstacleIdx , Vector3 pos , bool rotate){
		if(!_obstaclePoolArr[obstacleIdx].activeSelf){
			_obstaclePoolArr[obstacleIdx].transform.position = pos;
			if(rotate == true){
				_obstaclePoolArr[obstacleIdx].transform.Rotate(0, -90, 0);;
			}
			_obstaclePoolArr[obstacleIdx].SetActive(true);
		}
	}
	
	void PlaceObstaclePattern(Vector3 pos){
		foreach(GameObject _gObj in obstaclePatternPool){
			if(!_gObj.activeSelf){
				_gObj.transform.position = pos;
				_gObj.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Keeps drawing from 0..2 until the value differs from the previous one; e.g. from 1 the
	/// result is 0 or 2.
	/// </summary>
	void FetchPreviousIndex(GameObject _gObject)
	{
		int previousIdx = 0;
		do
		{
			previousIdx = _numIdx;
			_numIdx = UnityEngine.Random.Range(0, 3);
		}
		while (_numIdx == previousIdx);
	}
	

	public void CountPowerUpOccurences()
	{
		powerUpCount++;

	}
	
	public int FetchPowerUpOccurence
	{
		get
		{
			return powerUpCount;
		}
	}

	public void CountEmptyLane()
	{
		countEmptyInterval++;
	}
	
	public int FetchEmptyLane
	{
		get
		{
			return countEmptyInterval;
		}
	}

	public void SetPatternOccurence(){
		countPatternInterval++;
	}

	public int GetPatternOccurence{
		get{
			return countPatternInterval;
		}
	}

	/// <summary>
	/// The 90 degree yaw matches the turned track used when lanedirection is true.
	/// </summary>
	public void CreateTutorialPrefab(Vector3 _pos , bool rotate){
		if(rotate)
		Instantiate(tutorialPrefab , _pos , Quaternion.Euler(0 , 90,0));
		else
			Instantiate(tutorialPrefab , _pos , Quaternion.identity);
	}

	public void CreateTutorial2Prefab(Vector3 _pos , bool rotate){
		if(rotate)
			Instantiate(tutorial2Prefab , _pos , Quaternion.Euler(0 , 90,0));
		else
			Instantiate(tutorial2Prefab , _pos , Quaternion.identity);
	}

	/// <summary>
	/// SetTutorial reads this count to choose its prompt; pattern 24 resets it to 0.
	/// </summary>
	public void IncreaseTriggerCount(){
			triggerCount++;
	}

	public int GetTutorialTriggerCount{
		get{
			return triggerCount;
		}
	}

	int RandomNumber(int[] arr)
	{
		// The int Random.Range excludes its upper bound, so any element of arr can be returned.
		return arr[UnityEngine.Random.Range(0,arr.Length)];
	}
}
