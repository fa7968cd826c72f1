using UnityEngine;

public class CoinsBehaviour : MonoBehaviour {

	bool _coinMoves;

	GameObject player;
	GameObject gameMmgr;

	Vector3 _coinInitPos;
	bool isActivated;
	GameHandler mainScript;



	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag ("Player");
		gameMmgr = GameObject.Find ("GameManager");
		_coinMoves = false;
		// Only CoinPat coins store their local start, and OnDisable returns them there after a
		// magnet pull.
		if (gameObject.tag == "CoinPat") {
			_coinInitPos = gameObject.transform.localPosition;

		}
		isActivated = true;
		mainScript = GameObject.Find ("GameManager").GetComponent <GameHandler>();
	
	}
	
	// Update is called once per frame
	void Update () {
		if (mainScript.gameState == GameState.GameRunning) {



			this.gameObject.transform.Rotate (Vector3.up * 120f * Time.deltaTime);

			// Coin Pick possible when magnetron powerup
			if (_coinMoves) {
				// Pulled toward the player at 90 units per second only while either power-up slot
				// holds Magnetron.
				if (mainScript.playerState == PlayerState.Magnetron || mainScript.playerStateTwo == PlayerState.Magnetron) {
					this.transform.position = Vector3.MoveTowards (this.transform.position, player.transform.position, 90f * Time.deltaTime);

				}
			}
		}
	}

	void OnTriggerEnter(Collider _collider)
	{
		if (mainScript.gameState == GameState.GameRunning)
		{
			if (_collider.gameObject.tag == "PowerRange") {
				// Stays set until OnDisable, so a coin that entered range moves whenever a magnet
				// is active.
				_coinMoves = true;

			}
			if (_collider.gameObject.tag == "Player")
			{
				//Deactivate the game object

				this.gameObject.SetActive (false);
				//Sends the data to score manager to update coin count. 
				gameMmgr.GetComponent<ScoreHandler>().CoinsCollected(1);

			}
		
		}
	}


	// This function is being called from the FactoryManager during Platform Creation Stage. 
	public void ActivateObject (Vector3 _coinPos, GameObject target) {
		// Only Coins-tagged objects are repositioned; others ignore the call.
		if (this.gameObject.tag == "Coins") {

			this.gameObject.transform.position = _coinPos;
			this.transform.rotation = target.transform.rotation;
		}
	}

	void OnBecameInvisible ()
	{
	}

	// Function to disable the object. 
	void DeactivateObject () {
		
		this.gameObject.SetActive (false);
	}



	void OnDisable () {
		_coinMoves = false;
		if (gameObject.tag == "CoinPat") {
			gameObject.transform.localPosition = _coinInitPos;

		}

	}

	void OnEnable () {
		isActivated = true;
	}
}
