/*
 * Turns player drags into a swipe direction that other scripts read from the public swipeDirection
 * field. Each frame, Update checks the GameHandler on the GameManager object. Only while the game
 * is running does it pick a reader from the saved Touch preference: 0 reads the first touch, 1
 * reads the mouse, and any other value reads nothing. Both readers sort the drag by its angle from
 * screen up, and neither clears the direction, so the last swipe stays set until ResetSwipe runs.
 */
using UnityEngine;

public class HandleSwipe : MonoBehaviour {

	Vector3 mousePos;
	bool startSwipe;
	Vector3 startPos;
	Vector3 EndPos;
	float _angleSwipe,xSign,ySign;
	public SwipeDirection swipeDirection;
	private GameObject gameMngr;
	
	Vector2 fingerStartPos = Vector2.zero;
    /// <summary>
    /// These limits apply only to SwipeWithGestures: a touch counts if it lifts within half a
    /// second after travelling more than 50 pixels.
    /// </summary>
    float minSwipeDist = 50;
    float maxSwipeTime = .5f;
 
    float fingerStartTime;
    bool isSwipe = false;

	void Start () {
		gameMngr =  GameObject.Find("GameManager");
		swipeDirection = SwipeDirection.NO_SWIPE;
	}

	void Update () {

		// GameManager is looked up once in Start, so that object must exist when the scene starts.
		if (gameMngr.GetComponent<GameHandler>().gameState == GameState.GameRunning) {
			if(PlayerPrefs.GetInt("Touch") == 0)
			{
				SwipeByTouch();
			}
			
			else if(PlayerPrefs.GetInt("Touch") == 1)
			{
					SwipeObject();
			}
		}
	}

	void SwipeObject() {

		if (Input.GetMouseButtonDown (0)) {
			mousePos = Input.mousePosition;
		}

		if (Input.GetMouseButtonUp (0)) {
			// On release, the stored press position is replaced by the drag vector, so from here
			// on mousePos holds the delta.
			mousePos = Input.mousePosition - mousePos;
			_angleSwipe = Vector3.Angle(mousePos,Vector3.up);
			xSign = Mathf.Sign(mousePos.x);
			ySign = Mathf.Sign(mousePos.y);

			// Drags shorter than about 27.4 pixels (squared length 750) are ignored. For example,
			// a delta of (30, 10) has a squared length of 1000 and lies about 71.6 degrees from
			// up, so it sets RIGHT.
			if (mousePos.sqrMagnitude > 750) {

        		if (ySign == 1 &&  _angleSwipe <=45) {
        			swipeDirection = SwipeDirection.UP;
				}
				if (_angleSwipe >45 && _angleSwipe <=135) {
					if (xSign == 1) {
						swipeDirection = SwipeDirection.RIGHT;
					} else {
						swipeDirection = SwipeDirection.LEFT;
					}
				}
				if (ySign == -1 &&  _angleSwipe >135) { 
					swipeDirection = SwipeDirection.DOWN;
				} 
			}
		}
	}

	void SwipeByTouch() {
		if(Input.touchCount>0) {
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Began) {
				startPos = touch.position;
			}

			// startSwipe latches after the first qualifying move, so each touch yields one
			// direction until it ends or is canceled.
			if (touch.phase == TouchPhase.Moved && !startSwipe) {
				EndPos = touch.position;
				mousePos = EndPos - startPos;
				float x =  mousePos.x/ Screen.width;
				float y =  mousePos.y/ Screen.height;
				Vector2 xy =  new Vector2(x,y);
				// The delta is scaled to fractions of the screen's width and height. Moving 8
				// pixels across a screen 1080 pixels wide gives 0.0074, which squared is about
				// 0.000055, just over the threshold.
				if (xy.sqrMagnitude > 0.00005f) {
					startSwipe = true;
					_angleSwipe = Vector3.Angle (mousePos, Vector3.up);
					xSign = Mathf.Sign (mousePos.x);
					ySign = Mathf.Sign (mousePos.y);

					if (ySign == 1 && _angleSwipe <= 45) {
						swipeDirection = SwipeDirection.UP;
					}
					if (_angleSwipe > 45 && _angleSwipe <= 135) {
						if (xSign == 1) {
							swipeDirection = SwipeDirection.RIGHT;
						} else {
							swipeDirection = SwipeDirection.LEFT;
						}
					}
					if (ySign == -1 && _angleSwipe > 135) {
						swipeDirection = SwipeDirection.DOWN;
					}
				}
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				startSwipe = false;
			}
		}
	}
	void ResetSwipe() {
		swipeDirection = SwipeDirection.NO_SWIPE;
	}

	/// <summary>
	/// Every touch is read, but all of them share one start time and position, so a later Began
	/// overwrites an earlier finger's start.
	/// </summary>
	void SwipeWithGestures() {

		if(Input.touchCount > 0) 
        {	
        	
            //Work on each screen touches
            foreach (Touch touch in Input.touches) {
           
            switch(touch.phase)
            {
                case TouchPhase.Began:
                    isSwipe = true;                         //Set swipe status
                    fingerStartTime = Time.time;            //Store start time
                    fingerStartPos = touch.position;        //Store start position
                break;
                
                case TouchPhase.Canceled:
                    isSwipe = false;
                break;
                
                case TouchPhase.Ended:
                    float gestureTime = Time.time - fingerStartTime;                        //Calculate touch time by substraction current time (get when finger touch end) with stored start time
                    float gestureDist = (touch.position - fingerStartPos).magnitude;        //Distance of swipe
                
                    if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) 
                    {
                        Vector2 direction = touch.position - fingerStartPos; //Calculate finger direction in x,y.
                        Vector2 swipeType = Vector2.zero;
                        
                        // The larger axis decides the direction, and a tie counts as vertical.
                        if(Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) 
                        {
                            //the swipe is horizontal:
                            swipeType = Vector2.right * Mathf.Sign(direction.x);
                            
                            if(Mathf.Sign(direction.x) == 1)
                            {
                            	swipeDirection = SwipeDirection.RIGHT;

                            }
                            else
                            {
                               swipeDirection = SwipeDirection.LEFT;
                            }

                        } else {
                            //the swipe is vertical:
                            swipeType = Vector2.up * Mathf.Sign(direction.y);
                            if(Mathf.Sign(direction.y) == 1)
                            {
                            	swipeDirection = SwipeDirection.UP;

                            }
                            else
                            {
                               swipeDirection = SwipeDirection.DOWN;
                            }

                        }
                    }
                    // Runs on every Ended touch, swiped or not, and clears the direction after the
                    // short delay.
                    Invoke("ResetSwipe", 0.001f);
                 break;
				}
            }
        }
	}
}
