/*
 * Drives the runner every frame. Update moves it forward through the CharacterController, turns
 * swipes into lane changes, rolls and jumps, steers it round corners and plays the clip named by
 * the playerAnimation state. Contacts feed the same shared state. Obstacles and pursuers either
 * end the run by setting GameHandler's gameState, or call ChasingZombie.MoveZombie so that a
 * second hit while the pursuer is visible (or, with gameModeFlag, within 5 seconds) is fatal.
 * Pickups switch GameHandler's player state and timers. Corners take two triggers: a Turn01/11/21
 * trigger starts a lerp toward a lane marker and pauses controller movement, and a Turn02/12/22
 * trigger snaps position and heading and resumes it.
 */
using UnityEngine;
using System.Collections;


public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Holds an ActiveEvent. Entering a Turn collider switches its objects off through
    /// AllActiveFalse, and ActiveObs re-enables this object 2 seconds later.
    /// </summary>
    [SerializeField]
    private GameObject obs;
    [SerializeField]
    private PoolingScript poolCS;


    /// <summary>
    /// When true, lateral swipes are mirrored (right lowers playerLane, left raises it) and Turn
    /// colliders flip lanedirection without a swipe. Hits then use the 5-second enemyHitFlag window
    /// instead of the pursuer's visibility.
    /// </summary>
    public bool gameModeFlag = false;
    public Transform Gilr;
    /// <summary>
    /// Set by a survivable hit in gameModeFlag mode and cleared by EnemyRePosTime 5 seconds later;
    /// a hit while it is set ends the run.
    /// </summary>
    bool enemyHitFlag;
    private ActiveEvent activeobs;
    /// <summary>
    /// Static, so every instance shares one value and it outlives a scene load; here only a
    /// CheackPoint contact writes it, setting it false.
    /// </summary>
    public static bool zombieActive = true;
    /// <summary>
    /// Scales the whole controller move, vertical part included. UseCharacterControllerAccel raises
    /// it to 1.2 after 5 passed turns and to 1.3 after 10, and nothing here lowers it again.
    /// </summary>
    private float speedMultiplier = 1.0f;
    private float Counter = 100.0f;
    public GameObject grabAnimationGo;
    public Texture2D transparentTex;
    public Material transparentMat;
    private int currentTex = 0;

    public ChasingZombie zombieChase;

    public GameObject shieldObj, boostObj;

    public GameObject zombieHitEffect;

    int frame = 0;

    float attackTime = 0;

    bool attackFlag = false;

    public bool startFlag;
    GameObject hitObject;

    private bool isRunFlag = true;

    [SerializeField]
    private LockMovementPos PosObs;
    public bool cameraPosReset;
    public Vector3 moveVec;
    /// <summary>
    /// Count is the current rotation scale in PlayerTurnAnime and falls by 0.1 per call; MaxCount
    /// is the value it resets to when the spin ends.
    /// </summary>
    public float MaxCount = 0.0f;
    public float Count = 0.0f;
    /// <summary>
    /// Index 0 is set inside an RTurnCollider and index 1 inside an LTurnCollider, and a swipe
    /// toward that side then sets isTurn. Exiting any Turn02/12/22 trigger clears both.
    /// </summary>
    private bool[] TurnCheack = new bool[2];
    [SerializeField]
    private bool noRightFlag;
    /// <summary>
    /// While true, Update stops turning _character toward its look target (unless jumping), so
    /// PlayerTurnAnime can spin it.
    /// </summary>
    public bool TurnFlag;
    /// <summary>
    /// Indexed by playerLane, so it needs an entry for each lane 0 to 2. PlayerEASING eases toward
    /// that entry's full position.
    /// </summary>
    [SerializeField]
    private Transform[] targetPos = new Transform[1];
    /// <summary>
    /// Also indexed by playerLane (0 to 2); Update slerps _character to face the chosen entry.
    /// </summary>
    [SerializeField]
    private Transform[] LooktargetPos = new Transform[1];
    /// <summary>
    /// Fraction of the remaining offset that PlayerEASING covers per second. With 0.1 at 60 fps (dt
    /// ≈ 0.0167), each frame moves about 0.17% of the gap.
    /// </summary>
    [SerializeField]
    private float EASING = 0.1f;
    [SerializeField]
    private bool EASINGFlag = false;
    /// <summary>
    /// Slide distances used as finalPosition. Raising playerLane slides by +5.5 along
    /// transform.right (index 2), lowering it by -5.5 (index 0).
    /// </summary>
    float[] _changePlayerPosX = new float[] { -5.5f, 0.0f, 5.5f };

    private Vector3 diff;
    Vector3[] LocalEASIG = new Vector3[3];
    int LookPoint = 1;

    public GameObject tornedo;

    VirtualStoreScript _store;
    public HandleSwipe swipeScript;
    public SheakCamera SheackCameraScript;
    /// <summary>
    /// Velocity fed to controller.Move on each running frame. ChasingZombie.MoveZombie also
    /// overwrites it on a hit, keeping only the current y.
    /// </summary>
    public Vector3 moveDirection;
    public float speed = 10.0f;
    public float jumpHeight = 8.0f;
    /// <summary>
    /// Vertical deceleration per second. It is 100 on grounded frames and after a corner, 500 after
    /// an airborne roll, 0 during a corner lerp, and 1400 after ChasingZombie.MoveZombie.
    /// </summary>
    public float gravity = 20.0f;
    /// <summary>
    /// Lane index 0, 1 or 2; each swipe branch checks the bound before it increments or decrements.
    /// </summary>
    public int playerLane = 1;
    GameObject gameMngr;
    public CharacterController controller;

    public HudManagerScript clickManagerScript;

    public PlayerAnimations playerAnimation;
    public AnimationClip[] _animationClip;

    public Vector3 CenterRockPos;
    /// <summary>
    /// Counts Turn colliders exited, which sets speedMultiplier.
    /// </summary>
    public int laneCount = 0;
    /// <summary>
    /// Selects which axis MovePosObject lets PosObs follow. Each turn flips it once: on the first
    /// lateral swipe inside a Turn collider, or on entry in gameModeFlag mode.
    /// </summary>
    public bool lanedirection;
    public bool changeRockPosFlag;
    public bool positionRockFlag = false;
    bool onceTrunFlag = false;
    public float runAnimSpeed = 1.25f;
    public float jumpAnimSpeed = 0.9f;
    public float hitAnimSpeed = 1.3f;
    public float rollAnimSpeed = 1.7f;
    public float stepAnimSpeed = 1f;
    /// <summary>
    /// Limits lanedirection to one flip per Turn collider; cleared when the collider is exited.
    /// </summary>
    bool SwipeFlag = false;
    /// <summary>
    /// When true, lateral swipes are ignored, but down swipes still roll.
    /// </summary>
    public bool ControlFlag = false;
    /// <summary>
    /// Entering an RTurnCollider blocks left swipes and an LTurnCollider blocks right ones, so only
    /// the swipe toward the turn is accepted until the Turn exit.
    /// </summary>
    bool leftSwipeBlocked;
    bool rightSwipeBlocked;
    /// <summary>
    /// True for 1.3 s after a roll or kick starts; while set, Update does not reset playerAnimation
    /// to Idle.
    /// </summary>
    bool isRolling;
    bool isJumpAnime;
    public Transform _character;
    int jumpAnimIdx = 0;
    /// <summary>
    /// Set on a jump. Cleared by the next controller contact while in the Jump state, or by the
    /// None animation state. While true, Update keeps facing the look target even during TurnFlag.
    /// </summary>
    public bool isJumping;

    public GameHandler mainScript;

    /// <summary>
    /// Scene object named Mag, shown while Magnetron is active; Update hides it once neither state
    /// slot is Magnetron.
    /// </summary>
    GameObject magnetDummy;

    Transform pointGO;
    public bool shiftPoint;

    public GameObject shieldPowerGO;

    public GameObject blobShadow;

    public AudioHandler audioMngr;

    /// <summary>
    /// When true, the next grounded frame jumps as if swiped up, then clears it.
    /// </summary>
    public bool lukaHitOnTop;

    int charSelect = 0;
    public Texture[] charTextureArr;

    ScoreHandler scoreManager;



    /// <summary>
    /// Pending lateral offset for the noRightFlag slide, applied and shrunk every frame in
    /// MovementBySwipe.
    /// </summary>
    Vector3 finalPosition;

    /// <summary>
    /// isTurn arms the Turn01/11/21 corner triggers. startTurn pauses controller movement while a
    /// corner lerp runs. isTurnStarted is set inside a Turn collider, where lateral swipes flip
    /// lanedirection instead of changing lane.
    /// </summary>
    public bool isTurn;
    public bool startTurn;
    public bool isTurnStarted;
    public bool isTurnStartedR;
    /// <summary>
    /// Per-lane corner flags. Only index 1 of each is used: the lane's first corner trigger sets
    /// it, and Update reads it to run the corner lerp.
    /// </summary>
    private bool[] turn0;
    private bool[] turn1;
    private bool[] turn2;
    /// <summary>
    /// target supplies the rotation to blend toward during a corner, and nextTarget supplies the
    /// position (plus 1 up).
    /// </summary>
    private GameObject target;
    private GameObject nextTarget;
    private Vector3 initialPos;

    /// <summary>
    /// Looks up collaborators by fixed scene names and child paths (turtleDragon, GameManager, Mag,
    /// Main Camera, Point, shield_power, Blob Shadow). SelectCharacter must run before
    /// InitializeAnimationSpeeds, which reads _character.
    /// </summary>
    void Start()
    {
        TurnCheack[0] = false;
        TurnCheack[1] = false;
		activeobs = obs.GetComponent<ActiveEvent>();
        zombieChase = GameObject.Find("turtleDragon").GetComponent<ChasingZombie>();

        turn0 = new bool[3];
        turn1 = new bool[3];
        turn2 = new bool[3];


        initialPos = gameObject.transform.position;
        controller = GetComponent<CharacterController>();
        moveDirection = Vector3.forward;
        gameMngr = GameObject.Find("GameManager");
        _store = gameMngr.GetComponent<VirtualStoreScript>();

        // Only the starting value; UseCharacterControllerAccel re-reads playerSpeed on every
        // running frame.
        speed = gameMngr.GetComponent<GameHandler>().playerSpeed;
        playerLane = 1;

        scoreManager = gameMngr.GetComponent<ScoreHandler>();

        SelectCharacter();

        playerAnimation = PlayerAnimations.None;
        mainScript = gameMngr.GetComponent<GameHandler>();
        swipeScript = gameMngr.GetComponent<HandleSwipe>();

        isJumping = false;

        InitializeAnimationSpeeds();

        // GameObject.Find only finds active objects, so Mag must be active at load; it is hidden
        // straight after.
        magnetDummy = GameObject.Find("Mag").gameObject;
        magnetDummy.SetActive(false);

        pointGO = transform.FindChild("Point");
        shieldPowerGO = transform.FindChild("shield_power").gameObject;
        shiftPoint = false;

        blobShadow = transform.FindChild("Blob Shadow").gameObject;

        SheackCameraScript = GameObject.Find("Main Camera").GetComponent<SheakCamera>();
        audioMngr = GameObject.Find("Main Camera/AudioManager").GetComponent<AudioHandler>();


        lukaHitOnTop = false;
    }

    /// <summary>
    /// Only character number 0 assigns _character and Gilr here; for any other number, _character
    /// keeps the reference it already holds.
    /// </summary>
    void SelectCharacter()
    {
        charSelect = scoreManager.GetCharacterNumber();

        if (charSelect == 0)
        {
            Gilr = transform.FindChild("Gilr");
            _character = GameObject.Find("FoxyGirl_Static").transform;
        }
    }

    void Update()
    {
        MovePosObject();

        // Faces the current lane's look target, covering 10% of the remaining angle per frame.
        // Skipped while PlayerTurnAnime spins the model, unless a jump is in progress.
        if (!TurnFlag || isJumping)
            _character.rotation = Quaternion.Slerp(_character.rotation,
                                             Quaternion.LookRotation(LooktargetPos[playerLane].position - _character.position), 0.1f);

        if (EASINGFlag && !noRightFlag)
        {
            PlayerEASING();
        }


        // This reset comes before UseCharacterControllerAccel, the contacts it reports and the
        // swipe handling, so a Jump, Hit or step set later in this frame still reaches
        // ManageAnimations. On the next grounded frame the state drops back to Idle unless a roll
        // is running.
        if (controller.isGrounded && !isRolling)
        {
            playerAnimation = PlayerAnimations.Idle;
        }

        // Keeps y at 1 or above; a y of 0.4 after a fall is raised to 1.
        if (transform.position.y < 1.0f)
        {
            transform.position = new Vector3(transform.position.x, 1.0f, transform.position.z);
        }

        if (mainScript.gameState == GameState.GameRunning)
        {
            // startTurn is true during a corner lerp, and controller movement stops so the lerp
            // alone places the player.
            if (!startTurn)
            {
                UseCharacterControllerAccel();
            }

            MovementBySwipe();

            // Corner lerp with gravity zeroed. Rotation blends toward target at 20×dt per frame
            // and position toward nextTarget raised by 1 at 30×dt; at 60 fps that is about a third
            // of the remaining angle and half the remaining distance each frame. onceTrunFlag then
            // blocks lateral swipes until the Turn exit.
            if (turn0[1] || turn1[1] || turn2[1])
            {
                onceTrunFlag = true;
                startTurn = true;
                gravity = 0.0f;
                transform.rotation = (Quaternion.Lerp(transform.rotation, target.transform.rotation, 20f * Time.deltaTime));
                transform.position = (Vector3.Lerp(transform.position, nextTarget.transform.position + new Vector3(0f, 1f, 0f), 30.0f * Time.deltaTime));
            }

            ManageAnimations();

            if (magnetDummy.activeSelf && mainScript.playerState != PlayerState.Magnetron && mainScript.playerStateTwo != PlayerState.Magnetron)
            {
                magnetDummy.SetActive(false);
            }

        }

        // Pausing stops every clip; ManageAnimations requests the state's clip again once the game
        // is running.
        if (mainScript.gameState == GameState.GamePaused)
        {
            _character.GetComponent<Animation>().Stop();
        }
    }


    public void UseCharacterControllerAccel()
    {
        speed = mainScript.playerSpeed;

        // A grounded frame rebuilds velocity from transform.forward, dropping any leftover
        // vertical speed, and restores gravity 100.
        if (controller.isGrounded)
        {
            gravity = 100f;
            moveDirection = transform.forward * speed;
            // Three jump sources: the Jump button, a pending up swipe (consumed here so it fires
            // once), or a lukaHitOnTop request.
            if (Input.GetButton("Jump") || swipeScript.swipeDirection == SwipeDirection.UP || lukaHitOnTop)
            {
                if (swipeScript.swipeDirection == SwipeDirection.UP)
                {
                    swipeScript.swipeDirection = SwipeDirection.NO_SWIPE;
                }
                audioMngr.JumpSound();

                moveDirection.y = jumpHeight;
                playerAnimation = PlayerAnimations.Jump;
                isJumping = true;
                lukaHitOnTop = false;
            }
           
        }
        // Gravity is applied every frame, grounded or not. With gravity 100 and jumpHeight 8,
        // upward speed reaches zero after 8/100 = 0.08 s.
        moveDirection.y -= gravity * Time.deltaTime;
        // laneCount 0 to 4 keeps the initial 1.0, 5 to 9 gives 1.2, and 10 or more gives 1.3.
        if (laneCount >= 5 && laneCount < 10)
        {
            speedMultiplier = 1.2f;

        }
        if (laneCount >= 10)
        {
            speedMultiplier = 1.3f;
        }
        // With speed 40, multiplier 1.2 and dt 0.02, the forward step is 0.96 units. Contacts
        // during Move run OnControllerColliderHit before Move returns.
        controller.Move(moveDirection * speedMultiplier * Time.deltaTime);


    }


    /// <summary>
    /// Sets playerAnimation to Idle after waitTime seconds.
    /// </summary>
    IEnumerator ResetAnimation(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        playerAnimation = PlayerAnimations.Idle;
    }

    #region Player Control
    void MovementBySwipe()
    {

        #region swipes
        // Lateral swipes are ignored while ControlFlag is set, or once a corner lerp has begun
        // (onceTrunFlag) until the Turn collider is exited.
        if (!ControlFlag)
        {
            if (!onceTrunFlag)
            {
                #region RIGHT
                if (!rightSwipeBlocked)
                {
                    // The right branch runs first and consumes the swipe, so the left branch
                    // cannot also act on it in the same frame.
                    if (swipeScript.swipeDirection == SwipeDirection.RIGHT)
                    {
                        // Inside an RTurnCollider a right swipe arms the corner, and the current
                        // lane's Turn01/11/21 trigger then starts it.
                        if (TurnCheack[0] && !gameModeFlag)
                        {

                            isTurn = true;

                        }
                        swipeScript.swipeDirection = SwipeDirection.NO_SWIPE;
                        if (!gameModeFlag)
                        {

                            // Outside a Turn collider the swipe changes lane; inside one it flips
                            // lanedirection and the lane stays.
                            if (!isTurnStarted)
                            {
                                // In lane 2 a right swipe does nothing. With noRightFlag the move
                                // is the fixed +5.5 slide; otherwise PlayerEASING eases toward
                                // targetPos[playerLane].
                                if (playerLane < 2)
                                {
                                    playerLane++;
                                    if (!noRightFlag)
                                        EASINGFlag = true;
                                    if (noRightFlag)
                                    {
                                        EASINGFlag = false;

                                        finalPosition = transform.right * _changePlayerPosX[2];
                                    }
                                    // The step animation and sound play only on the ground, so an
                                    // airborne lane change is silent.
                                    if (controller.isGrounded)
                                    {
                                        {
                                            playerAnimation = PlayerAnimations.RightStep;
                                            audioMngr.RightMove();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Only the first swipe inside this Turn collider flips
                                // lanedirection; later ones just set changeRockPosFlag again.
                                if (!SwipeFlag)
                                {
                                    lanedirection = !lanedirection;

                                }
                                SwipeFlag = true;
                                changeRockPosFlag = true;

                            }

                        }
                        else
                        {
                            // gameModeFlag mirrors the controls: a right swipe lowers playerLane
                            // and slides by -5.5. The right-step animation and sound are kept.
                            if (!isTurnStarted)
                            {
                                if (playerLane > 0)
                                {
                                    playerLane--;
                                    if (!noRightFlag)

                                        EASINGFlag = true;
                                    if (noRightFlag)
                                    {
                                        EASINGFlag = false;

                                        finalPosition = transform.right * _changePlayerPosX[0];
                                    }
                                    if (controller.isGrounded)
                                    {
                                        {
                                            playerAnimation = PlayerAnimations.RightStep;
                                            audioMngr.RightMove();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!SwipeFlag)
                                {
                                    lanedirection = !lanedirection;

                                }
                                SwipeFlag = true;
                                changeRockPosFlag = true;

                            }
                        }
                    }
                }
                #endregion
                #region LEFT
                // Inside an LTurnCollider a left swipe arms the corner. Otherwise it lowers
                // playerLane in normal mode and raises it in gameModeFlag mode.
                if (!leftSwipeBlocked) {

                    if (swipeScript.swipeDirection == SwipeDirection.LEFT) {

                        if (TurnCheack[1] && !gameModeFlag)
                        {
                            isTurn = true;

                        }
                        
                        swipeScript.swipeDirection = SwipeDirection.NO_SWIPE;
                        if (!gameModeFlag)
                        {
                            if (!isTurnStarted)
                            {
                                if (playerLane > 0)
                                {
                                    playerLane--;
                                    if (!noRightFlag)
                                    {
                                        EASINGFlag = true;
                                    }

                                    if (noRightFlag)
                                    {
                                        EASINGFlag = false;
                                        finalPosition = transform.right * _changePlayerPosX[0];
                                    }
                                    if (controller.isGrounded)
                                    {
                                        {
                                            playerAnimation = PlayerAnimations.LeftStep;
                                            audioMngr.LeftMoveSound();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!SwipeFlag)
                                {
                                    lanedirection = !lanedirection;

                                }
                                SwipeFlag = true;
                                changeRockPosFlag = true;


                            }
                        }
                        // A separate if rather than else, but gameModeFlag cannot change between
                        // the two checks, so only one of them runs.
                        if (gameModeFlag)
                        {
                            if (!isTurnStarted)
                            {
                                if (playerLane < 2)
                                {
                                    playerLane++;
                                    if (!noRightFlag)
                                        EASINGFlag = true;
                                    if (noRightFlag)
                                    {
                                        EASINGFlag = false;

                                        finalPosition = transform.right * _changePlayerPosX[2];

                                    }
                                    if (controller.isGrounded)
                                    {
                                        {
                                            playerAnimation = PlayerAnimations.LeftStep;
                                            audioMngr.LeftMoveSound();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!SwipeFlag)
                                {
                                    lanedirection = !lanedirection;

                                }
                                SwipeFlag = true;
                                changeRockPosFlag = true;


                            }
                        }


                    }
                }
                #endregion
            }
        }
        #endregion

        #region Roll

        // Down swipes are handled regardless of ControlFlag and turns. While the roll (clip 4) or
        // kick (clip 10) is playing, the swipe stays pending and fires once both have stopped.
        if (swipeScript.swipeDirection == SwipeDirection.DOWN)
        {
            if (!_character.GetComponent<Animation>().IsPlaying(_animationClip[4].name)
                && !_character.GetComponent<Animation>().IsPlaying(_animationClip[10].name))
            {
				isRolling = true ;
                StartCoroutine(RollingEndTime());

                if (swipeScript.swipeDirection == SwipeDirection.DOWN)
                {
                    swipeScript.swipeDirection = SwipeDirection.NO_SWIPE;
                }
                // An airborne roll raises gravity to 500 to pull the player down fast; the next
                // grounded frame restores 100.
                if (!controller.isGrounded)
                {
                    gravity = 500f;
                }

                // Even odds between Roll and Kick; both count as an attack on a Zombie contact.
                if (Random.value > 0.5)
                {
                    playerAnimation = PlayerAnimations.Roll;
                }
                else
                {
                    playerAnimation = PlayerAnimations.Kick;
                }

            }
        }


        #endregion
        // Lateral slide: the player moves toward position + finalPosition by up to 40×dt, and the
        // offset shrinks by the same step. With 5.5 and dt 0.02, six frames move 0.8 and a seventh
        // 0.7, totalling 5.5, after which the offset is zero.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + finalPosition, 40.0f * Time.deltaTime);
        finalPosition = Vector3.MoveTowards(finalPosition, Vector3.zero, 40.0f * Time.deltaTime);

    }


    /// <summary>
    /// Restores LookPoint to 1 after 0.2 s.
    /// </summary>
    IEnumerator FinishRotate()
    {
        yield return new WaitForSeconds(0.2f);
        LookPoint = 1;
    }
    /// <summary>
    /// Moves EASING×dt of the remaining offset each frame, so the approach slows as it nears.
    /// Within 0.1 units it stops and clears EASINGFlag. The offset covers all axes, so it also
    /// pulls along y and the travel direction.
    /// </summary>
    private void PlayerEASING()
    {

        diff = targetPos[playerLane].transform.position - this.transform.position;



        Vector3 difEASING = (diff) * (EASING) * Time.deltaTime;

        if (diff.magnitude > 0.1f)
            this.transform.position += difEASING;
        else
            EASINGFlag = false;
    }
    #endregion
    void OnControllerColliderHit(ControllerColliderHit hit)
    {

        #region Zombie
        // Attacks (Roll or Kick) and Sprinter or Invincible in either state slot go through a
        // Zombie. Otherwise the first hit is survivable and the second is fatal.
        if (hit.collider.gameObject.tag == "Zombie")
        {

            SheackCameraScript.Shake();
            if (playerAnimation == PlayerAnimations.Roll
                || mainScript.playerState == PlayerState.Sprinter
                || mainScript.playerStateTwo == PlayerState.Sprinter
                || mainScript.playerState == PlayerState.Invincible
                || mainScript.playerStateTwo == PlayerState.Invincible
                || playerAnimation == PlayerAnimations.Kick)
            {
                // As a trigger, the collider no longer blocks the controller on the following
                // frames, and the overlap goes to the Zombie branch of OnTriggerEnter.
                hit.collider.isTrigger = true;
                audioMngr.ZombieKill();
            }
            else
            {
                if (!gameModeFlag)
                {
                    // A second hit while the pursuer is still visible in its two-second window
                    // ends the run.
                    if (zombieChase.isZombieVisible)
                    {
                        mainScript.gameState = GameState.GameOver;
                        HudManagerScript.hideFlag = true;
                        audioMngr.PlayerKill();
                        audioMngr.DragonVoice();

                        playerAnimation = PlayerAnimations.DeadTwo;
                    }
                    else
                    {

                        // First hit: the player stumbles, and MoveZombie brings the pursuer into
                        // view, setting isZombieVisible for the next check.
                        playerAnimation = PlayerAnimations.Hit;
                        audioMngr.PlayerKill();
                        audioMngr.DragonVoice();

                        zombieChase.MoveZombie();
                        hit.collider.isTrigger = true;
                    }
                }
                else
                {
                    // In gameModeFlag mode the fatal window is enemyHitFlag's 5 seconds rather
                    // than the pursuer's visibility.
                    if (enemyHitFlag)
                    {
                        mainScript.gameState = GameState.GameOver;
                        HudManagerScript.hideFlag = true;
                        audioMngr.PlayerKill();
                        audioMngr.DragonVoice();

                        playerAnimation = PlayerAnimations.DeadTwo;
                    }
                    else
                    {
                        enemyHitFlag = true;
                        StartCoroutine("EnemyRePosTime");
                        playerAnimation = PlayerAnimations.Hit;
                        audioMngr.PlayerKill();
                        audioMngr.DragonVoice();

                        zombieChase.MoveZombie();
                        hit.collider.isTrigger = true;
                    }
                }
            }
        }

        // Clears the static zombieActive flag, shared by every instance.
        if (hit.collider.gameObject.tag == "CheackPoint")
        {
            Debug.Log("ISCall");
            zombieActive = false;
        }
        #endregion
        #region LCOLIDER
        // LCollider is fatal regardless of power-ups. Each such death adds 1 to the Turn value in
        // PlayerPrefs, which starts from 0 when the key is absent.
        if (hit.collider.gameObject.tag == "LCollider")
        {
            mainScript.gameState = GameState.GameOver;
            HudManagerScript.hideFlag = true;
            audioMngr.PlayerKill();
            playerAnimation = PlayerAnimations.DeadOne;
            shiftPoint = true;
            PlayerPrefs.SetInt("Turn", PlayerPrefs.GetInt("Turn") + 1);

            // With Sprinter or Invincible active, hides their effects and shows the character
            // model again.
            if (mainScript.playerState == PlayerState.Sprinter || mainScript.playerState == PlayerState.Invincible
                || mainScript.playerStateTwo == PlayerState.Sprinter || mainScript.playerStateTwo == PlayerState.Invincible)
            {
                shieldPowerGO.SetActive(false);
                tornedo.SetActive(false);
                _character.gameObject.SetActive(true);

            }

        }
        #endregion
        #region Obstacle
        // Sprinter or Invincible in either slot disables the obstacle's parent object, so the hit
        // collider must have a parent transform.
        if (hit.collider.gameObject.tag == "Obstacles")
        {
            SheackCameraScript.Shake();

            if (mainScript.playerState == PlayerState.Invincible || mainScript.playerStateTwo == PlayerState.Invincible
                || mainScript.playerState == PlayerState.Sprinter || mainScript.playerStateTwo == PlayerState.Sprinter)
            {
                hit.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                if (!gameModeFlag)
                {
                    if (zombieChase.isZombieVisible)
                    {
                        audioMngr.DragonVoice();

                        mainScript.gameState = GameState.GameOver;
                        HudManagerScript.hideFlag = true;
                        audioMngr.PlayerKill();

                        playerAnimation = PlayerAnimations.DeadTwo;
                        blobShadow.SetActive(false);

                        // Logs the obstacle by its parent's name: Drum, BarricadeSmall_1, and
                        // anything else reported as stone.
                        if (hit.transform.parent.name == "Drum")
                        {
                            clickManagerScript.mNerdFlurry.LogEvent("Obstacle hit by Drum", false);
                        }
                        else if (hit.transform.parent.name == "BarricadeSmall_1")
                        {
                            clickManagerScript.mNerdFlurry.LogEvent("Obstacle hit by small Barricade", false);
                        }
                        else
                        {
                            clickManagerScript.mNerdFlurry.LogEvent("Obstacle hit by stone", false);
                        }
                    }
                    else
                    {
                        audioMngr.DragonVoice();
                        audioMngr.PlayerKill();
                        playerAnimation = PlayerAnimations.Hit;

                        // Shows the grab overlay and starts its hit animation.
                        grabAnimationGo.SetActive(true);
                        grabAnimationGo.GetComponent<GrabAnimation>().StartHitAnim();

                        zombieChase.MoveZombie();
                        // The obstacle becomes a trigger so the player passes through, and
                        // OnTriggerExit makes it solid again once the player has left it.
                        hit.collider.isTrigger = true;
                    }
                }
                else
                {
                    if (enemyHitFlag)
                    {
                        audioMngr.DragonVoice();
                        mainScript.gameState = GameState.GameOver;
                        HudManagerScript.hideFlag = true;
                        audioMngr.PlayerKill();
                        playerAnimation = PlayerAnimations.DeadTwo;
                        blobShadow.SetActive(false);

                        if (hit.transform.parent.name == "Drum")
                        {
                            clickManagerScript.mNerdFlurry.LogEvent("Obstacle hit by Drum", false);
                        }
                        else if (hit.transform.parent.name == "BarricadeSmall_1")
                        {
                            clickManagerScript.mNerdFlurry.LogEvent("Obstacle hit by small Barricade", false);
                        }
                        else
                        {
                            clickManagerScript.mNerdFlurry.LogEvent("Obstacle hit by stone", false);
                        }
                    }
                    else
                    {
                        enemyHitFlag = true;
                        StartCoroutine("EnemyRePosTime");
                        audioMngr.DragonVoice();
                        audioMngr.PlayerKill();
                        playerAnimation = PlayerAnimations.Hit;

                        grabAnimationGo.SetActive(true);
                        grabAnimationGo.GetComponent<GrabAnimation>().StartHitAnim();
                        zombieChase.MoveZombie();
                        hit.collider.isTrigger = true;
                    }
                }
            }

        }
        #endregion Obstacle
        // Any contact reported while in the Jump state, including the ground on landing, ends
        // isJumping.
        if (playerAnimation == PlayerAnimations.Jump && isJumping)
        {
            isJumping = false;
        }
    }


    /// <summary>
    /// Each survivable gameModeFlag hit starts its own 5-second timer, which clears enemyHitFlag.
    /// </summary>
    IEnumerator EnemyRePosTime()
    {
        yield return new WaitForSeconds(5f);
        enemyHitFlag = false;

    }

    /// <summary>
    /// Hides the given object half a second later and counts one hit on the score manager.
    /// </summary>
    private IEnumerator DeactivateLukaGO(GameObject _lukaGO)
    {
        yield return new WaitForSeconds(0.5f);
        _lukaGO.SetActive(false);
        scoreManager.LukaHit(1);
    }

    /// <summary>
    /// Re-enables obs two seconds after a Turn collider was entered.
    /// </summary>
    IEnumerator ActiveObs()
    {

        yield return new WaitForSeconds(2f);
        obs.SetActive(true);

    }
    /// <summary>
    /// Restores poolCS.offFlag half a second after OnTriggerEnter cleared it.
    /// </summary>
    IEnumerator ActiveCS()
    {
        yield return new WaitForSeconds(0.5f);
        poolCS.offFlag = true;

    }
    void OnTriggerExit(Collider col)
    {

        // Leaving any lane's second corner trigger closes the turn window, so no swipe can arm a
        // corner until the next Turn collider.
        if (col.tag == "Turn02" || col.tag == "Turn12" || col.tag == "Turn22")
        {
            TurnCheack[0] = false;
            TurnCheack[1] = false;
            positionRockFlag = false;
        }
        // Leaving a Turn collider counts one passed corner for the speed multiplier. It also
        // resets all per-turn swipe state, allowing both swipe directions and lane changes again.
        if (col.tag == "Turn")
        {
            laneCount = laneCount + 1;
            SwipeFlag = false;
            noRightFlag = false;
            leftSwipeBlocked = false;
            rightSwipeBlocked = false;
            onceTrunFlag = false;
            isTurnStarted = false;
        }
        // Undoes the isTrigger set on a survivable obstacle hit.
        if (col.tag == "Obstacles")
        {
			col.isTrigger = false;
        }
    }

    /// <summary>
    /// Keeps PosObs level with the player and tracking it along one horizontal axis, with the other
    /// axis pinned to CenterRockPos.y. When lanedirection is false it follows y and z with x
    /// pinned; when true it follows x with z pinned.
    /// </summary>
    void MovePosObject()
    {
        if (!lanedirection)
        {
            PosObs.transform.position = new Vector3(CenterRockPos.y,
                                                          transform.position.y,
                                                          transform.position.z);
        }
        if (lanedirection)
        {
            PosObs.transform.position = new Vector3(transform.position.x,
                transform.position.y,
                CenterRockPos.y);

        }
    }

    void OnTriggerEnter(Collider _collider)
    {
        if (_collider.tag == "Turn02" || _collider.tag == "Turn12" || _collider.tag == "Turn22")
        {
            positionRockFlag = false;
        }
        #region Zombie
        // Knocks the Zombie mostly forward along its own axes and spins it about its right axis,
        // then awards 15 coins and one hit. (up + 8×forward) normalised is about 0.12 up and 0.99
        // forward. The Zombie needs a Rigidbody.
        if (_collider.gameObject.tag == "Zombie")
        {
            if (playerAnimation == PlayerAnimations.Roll
                || mainScript.playerState == PlayerState.Sprinter || mainScript.playerStateTwo == PlayerState.Sprinter
                || mainScript.playerState == PlayerState.Invincible
                || mainScript.playerStateTwo == PlayerState.Invincible
                || playerAnimation == PlayerAnimations.Kick)
            {
                hitObject = _collider.gameObject;
                attackFlag = true;

                Vector3 dirVector = (_collider.transform.up + _collider.transform.forward * 8.0f).normalized;
                Vector3 torqueAxis = _collider.transform.right;
                _collider.GetComponent<Rigidbody>().AddForce(dirVector * 10000.0f);
                _collider.GetComponent<Rigidbody>().AddTorque(torqueAxis * 500.0f);


                scoreManager.CoinsCollected(15);
                scoreManager.LukaHit(1);
            }

        }
        #endregion
        #region Turning
        // The collider's name picks the side and blocks the opposite swipe. Obstacles are switched
        // off and restored 2 s later, and the pool's offFlag drops for 0.5 s.
        if (_collider.tag == "Turn")
        {


            if (_collider.name == "LTurnCollider")
            {
                TurnCheack[1] = true;
                rightSwipeBlocked = true;
                if (gameModeFlag)
                {
                    lanedirection = !lanedirection;
                    SwipeFlag = true;
                    changeRockPosFlag = true;
                    isTurn = true;
                }

            }
            if (_collider.name == "RTurnCollider")
            {
                TurnCheack[0] = true;

                leftSwipeBlocked = true;
                if (gameModeFlag)
                {
                    lanedirection = !lanedirection;
                    SwipeFlag = true;
                    changeRockPosFlag = true;
                    isTurn = true;
                }
            }
            poolCS.offFlag = false;
            activeobs.AllActiveFalse();
            StartCoroutine("ActiveObs");
            StartCoroutine("ActiveCS");
            // From here until the Turn exit, lateral swipes flip lanedirection instead of changing
            // lane.
            isTurnStarted = true;

            if (gameModeFlag)
            {
                isTurn = true;
            }
        }

        // Corner triggers act only when a swipe armed the turn, or automatically while Invincible
        // or Sprinter is active in either slot. Only the current lane's trigger pair responds.
        if (isTurn || mainScript.playerState == PlayerState.Invincible
            || mainScript.playerStateTwo == PlayerState.Invincible || (mainScript.playerStateTwo == PlayerState.Sprinter || mainScript.playerState == PlayerState.Sprinter))
        {
            if (playerLane == 0)
            {
                // First corner trigger: records the rotation target and the sibling Lane02 as the
                // position target, and sets the flag that starts Update's corner lerp.
                if (_collider.tag == "Turn01")
                {
                    target = _collider.gameObject;
                    nextTarget = _collider.transform.parent.FindChild("Lane02").gameObject;
                    turn0[1] = true;
                }
                // Second corner trigger: snaps to its x and z, takes its heading and rebuilds
                // velocity along the new forward. Clearing every turn flag lets controller
                // movement resume.
                if (_collider.tag == "Turn02")
                {

                    transform.position = new Vector3(_collider.transform.position.x, transform.position.y, _collider.transform.position.z);
                    transform.rotation = _collider.transform.rotation;
                    // The collider is on this same object, so this is the player's forward after
                    // the rotation just copied.
                    moveDirection = this.GetComponent<Collider>().transform.forward * speed;
                    gravity = 100.0f;
                    isTurn = false;
                    turn0[1] = false;
                    turn1[1] = false;
                    turn2[1] = false;
                    startTurn = false;

                }
            }//zero

            if (playerLane == 1)
            {

                // Same two-trigger corner for lane 1, with Lane12 as the position target.
                if (_collider.tag == "Turn11")
                {
                    target = _collider.gameObject;
                    nextTarget = _collider.transform.parent.FindChild("Lane12").gameObject;
                    turn1[1] = true;
                }
                if (_collider.tag == "Turn12")
                {

                    transform.position = new Vector3(_collider.transform.position.x, transform.position.y, _collider.transform.position.z);
                    transform.rotation = _collider.transform.rotation;
                    moveDirection = this.GetComponent<Collider>().transform.forward * speed;
                    gravity = 100.0f;
                    isTurn = false;
                    turn0[1] = false;
                    turn1[1] = false;
                    turn2[1] = false;
                    startTurn = false;

                }
            }//one
            if (playerLane == 2)
            {

                // Same two-trigger corner for lane 2, with Lane22 as the position target.
                if (_collider.tag == "Turn21")
                {
                    target = _collider.gameObject;
                    nextTarget = _collider.transform.parent.FindChild("Lane22").gameObject;
                    turn2[1] = true;
                }
                if (_collider.tag == "Turn22")
                {

                    transform.position = new Vector3(_collider.transform.position.x, transform.position.y, _collider.transform.position.z);
                    transform.rotation = _collider.transform.rotation;
                    moveDirection = this.GetComponent<Collider>().transform.forward * speed;
                    gravity = 100.0f;
                    isTurn = false;
                    turn0[1] = false;
                    turn1[1] = false;
                    turn2[1] = false;
                    startTurn = false;

                }
            }//two

        }
        #endregion
        #region DOUBLESCORE
        // A power-up is taken only if at least one of the two state slots is Ordinary; otherwise
        // the pickup stays. timeIncrement becomes three times the store level, so level 2 gives 6.
        if (_collider.gameObject.tag == "Multiplier")
        {
            if (mainScript.playerState == PlayerState.Ordinary || mainScript.playerStateTwo == PlayerState.Ordinary)
            {
                _collider.gameObject.SetActive(false);
                mainScript.SetPlayerState(PlayerState.DoubleScorer);
                grabAnimationGo.SetActive(true);
                grabAnimationGo.GetComponent<GrabAnimation>().StartPowerupAnim();

                mainScript.timeIncrement = _store.GetScoreMultiplierTimeLevel() * 3;
                audioMngr.PowerUpSound();
            }

        }
        #endregion
        #region COINDOUBLE
        if (_collider.gameObject.tag == "CoinDouble")
        {

            if (mainScript.playerState == PlayerState.Ordinary || mainScript.playerStateTwo == PlayerState.Ordinary)
            {
                _collider.gameObject.SetActive(false);
                mainScript.SetPlayerState(PlayerState.CoinDoubler);
                grabAnimationGo.SetActive(true);
                grabAnimationGo.GetComponent<GrabAnimation>().StartPowerupAnim();

                mainScript.timeIncrement = _store.GetCoinDoubleTimeLevel() * 3;
                audioMngr.PowerUpSound();
            }
        }
        #endregion
        #region MAGNET
        // Also shows Mag; Update hides it again once neither slot is Magnetron.
        if (_collider.gameObject.tag == "Magnet")
        {

            if (mainScript.playerState == PlayerState.Ordinary || mainScript.playerStateTwo == PlayerState.Ordinary)
            {
                _collider.gameObject.SetActive(false);
                mainScript.SetPlayerState(PlayerState.Magnetron);
                magnetDummy.SetActive(true);
                grabAnimationGo.SetActive(true);
                grabAnimationGo.GetComponent<GrabAnimation>().StartPowerupAnim();

                mainScript.timeIncrement = _store.GetMagnetTimeLevel() * 3;
                audioMngr.PowerUpSound();
            }
        }
        #endregion
        // Sets playerSpeed to 70, which UseCharacterControllerAccel copies into speed on the next
        // running frame. It also shows tornedo and schedules ActivateCharacter after 7 + 3×level
        // seconds, 13 s at level 2.
        if (_collider.gameObject.tag == "Sprinter")
        {
            if (mainScript.playerState == PlayerState.Ordinary || mainScript.playerStateTwo == PlayerState.Ordinary)
            {

                _collider.gameObject.SetActive(false);
                mainScript.SetPlayerState(PlayerState.Sprinter);

                shieldObj.SetActive(false);

                mainScript.playerSpeed = 70;

                audioMngr.PowerUpSound();
                mainScript.timeIncrement = _store.GetSprintTimeLevel() * 3;

                tornedo.SetActive(true);
                Invoke("ActivateCharacter", 7 + (_store.GetSprintTimeLevel() * 3));
            }
        }

        // Hides boostObj, shows the shield effect and schedules ActivateCharacterShield after 7 +
        // 3×level seconds to hide it again.
        if (_collider.gameObject.tag == "Shield")
        {
            if (mainScript.playerState == PlayerState.Ordinary || mainScript.playerStateTwo == PlayerState.Ordinary)
            {
                _collider.gameObject.SetActive(false);
                mainScript.SetPlayerState(PlayerState.Invincible);

                boostObj.SetActive(false);

                shieldPowerGO.SetActive(true);

                grabAnimationGo.SetActive(true);
                grabAnimationGo.GetComponent<GrabAnimation>().StartPowerupAnim();

                audioMngr.PowerUpSound();

                mainScript.timeIncrement = _store.GetShieldTimeLevel() * 3;
                Invoke("ActivateCharacterShield", 7 + (_store.GetShieldTimeLevel() * 3));
            }
        }
        #region COIN
        // Coins stay active here, while CoinPat objects are hidden on contact. Both start the coin
        // overlay only if it is not already showing.
        if (_collider.gameObject.tag == "Coins")
        {

            if (!grabAnimationGo.activeSelf)
            {
                grabAnimationGo.SetActive(true);
                grabAnimationGo.GetComponent<GrabAnimation>().StartCoinAnim();
            }


            audioMngr.CollectCoinSound();

        }

        if (_collider.gameObject.tag == "CoinPat")
        {
            _collider.gameObject.SetActive(false);
            if (!grabAnimationGo.activeSelf)
            {
                grabAnimationGo.SetActive(true);
                grabAnimationGo.GetComponent<GrabAnimation>().StartCoinAnim();
            }

            audioMngr.CollectCoinSound();
        }

        // Passing these triggers counts an obstacle jumped or rolled under.
        if (_collider.gameObject.tag == "JumpObs")
        {
            scoreManager.BarricadeJump(1);
        }
        if (_collider.gameObject.tag == "RollObs")
        {
            scoreManager.LargeBarricadeRoll(1);
        }
        #endregion
    }

    /// <summary>
    /// Spins _character while TurnFlag is set. Each call lowers Count by 0.1 and rotates by
    /// moveVec×Count, so steps shrink: from Count 0.3 the next calls rotate by about 0.2×moveVec,
    /// then 0.1×moveVec. Once Count is no longer positive, it resets to MaxCount, sets the rotation
    /// and clears TurnFlag.
    /// </summary>
    void PlayerTurnAnime()
    {
        if (TurnFlag)
        {
            if (Count > 0.0f)
            {
                Count -= 0.1f;
            }

            if (Count > 0.0f)
            {
                _character.transform.Rotate(moveVec * Count);
              
            }
            else
            {
                Count = MaxCount;
                _character.transform.rotation = new Quaternion(0, 0, 0, 0);
                TurnFlag = false;
            }


        }


    }

    /// <summary>
    /// Runs on every running frame, so the state's clip is requested each frame. None, Idle and
    /// both step states cross-fade to the run clip (index 0), and None also clears isJumping.
    /// </summary>
    void ManageAnimations()
    {
        switch (playerAnimation)
        {
            case PlayerAnimations.None:
                isJumping = false;
                PlayRunAnimation();
                break;

            case PlayerAnimations.Jump:
                PlayJumpAnimation();
                break;

            case PlayerAnimations.Roll:
                PlayRollAnimation();
                break;

            case PlayerAnimations.DeadOne:
                PlayDeathAnimation();
                break;

            case PlayerAnimations.DeadTwo:
                PlayDeathAnimationTwo();
                break;

            case PlayerAnimations.Hit:
                PlayHitAnimation();
                break;

            case PlayerAnimations.LeftStep:
                PlayRunAnimation();
                break;

            case PlayerAnimations.RightStep:
                PlayRunAnimation();
                break;

            case PlayerAnimations.Kick:
                PlayKickAnimation();
                break;
            case PlayerAnimations.Idle:
                PlayIdleAnimation();
                break;
        }
    }

    /// <summary>
    /// Configures clips by index into _animationClip, which therefore needs at least 13 entries: 0
    /// run (looping), 4 roll, 5 hit, 6 and 7 the two deaths, 10 kick, and 12 the clip
    /// PlayJumpAnimation plays. Once-clips stop at their end, and ClampForever clips hold their
    /// last frame.
    /// </summary>
    void InitializeAnimationSpeeds()
    {
        _character.GetComponent<Animation>()[_animationClip[3].name].speed = 0.75f;
        _character.GetComponent<Animation>()[_animationClip[3].name].speed = jumpAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[3].name].wrapMode = WrapMode.Once;//jump

        _character.GetComponent<Animation>()[_animationClip[4].name].speed = 0.75f;
        _character.GetComponent<Animation>()[_animationClip[4].name].wrapMode = WrapMode.Once;//roll

        _character.GetComponent<Animation>()[_animationClip[0].name].speed = runAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[0].name].wrapMode = WrapMode.Loop;//run

        _character.GetComponent<Animation>()[_animationClip[6].name].speed = runAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[6].name].wrapMode = WrapMode.Once;

        _character.GetComponent<Animation>()[_animationClip[7].name].speed = runAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[7].name].wrapMode = WrapMode.Once;

        _character.GetComponent<Animation>()[_animationClip[5].name].speed = hitAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[5].name].wrapMode = WrapMode.Once;

        _character.GetComponent<Animation>()[_animationClip[8].name].speed = stepAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[8].name].wrapMode = WrapMode.ClampForever;

        _character.GetComponent<Animation>()[_animationClip[9].name].speed = stepAnimSpeed;
        _character.GetComponent<Animation>()[_animationClip[9].name].wrapMode = WrapMode.ClampForever;

        _character.GetComponent<Animation>()[_animationClip[10].name].speed = 0.75f;
        _character.GetComponent<Animation>()[_animationClip[10].name].wrapMode = WrapMode.ClampForever;

        _character.GetComponent<Animation>()[_animationClip[11].name].speed = 0.75f;
        _character.GetComponent<Animation>()[_animationClip[11].name].wrapMode = WrapMode.ClampForever;

        _character.GetComponent<Animation>()[_animationClip[12].name].speed = 0.75f;
        _character.GetComponent<Animation>()[_animationClip[12].name].wrapMode = WrapMode.Once;
    }

    void PlayJumpAnimation()
    {
        _character.GetComponent<Animation>().Play(_animationClip[12].name);
    }

    void PlayRollAnimation()
    {
        _character.GetComponent<Animation>().Play(_animationClip[4].name);
    }

    void PlayRunAnimation()
    {
        // CrossFade blends into the run clip rather than cutting to it.
        _character.GetComponent<Animation>().CrossFade(_animationClip[0].name);
    }

    void PlayDeathAnimation()
    {
        // StopAll halts every other clip so the death pose is not mixed with anything still
        // playing.
        _character.GetComponent<Animation>().Play(_animationClip[6].name, PlayMode.StopAll);
    }

    void PlayDeathAnimationTwo()
    {
        _character.GetComponent<Animation>().Play(_animationClip[7].name, PlayMode.StopAll);
    }

    void PlayHitAnimation()
    {
        _character.GetComponent<Animation>().Play(_animationClip[5].name);
    }

    void PlayStepRightAnimation()
    {
        _character.GetComponent<Animation>().Play(_animationClip[8].name);
    }

    void PlayStepLeftAnimation()
    {
        _character.GetComponent<Animation>().Play(_animationClip[9].name);
    }

    void PlayKickAnimation()
    {
        _character.GetComponent<Animation>().Play(_animationClip[10].name);
    }

    void PlayIdleAnimation()
    {
        _character.GetComponent<Animation>().CrossFade(_animationClip[0].name);
    }

    void ActivateCharacter()
    {
        tornedo.SetActive(false);
        _character.gameObject.SetActive(true);
    }

    void ActivateCharacterShield()
    {
        shieldPowerGO.SetActive(false);
    }

    /// <summary>
    /// Clears isRolling 1.3 s after the roll or kick began, letting Update return the state to
    /// Idle.
    /// </summary>
    IEnumerator RollingEndTime()
    {
        yield return new WaitForSeconds(1.3f);
        isRolling = false;
    }

    /// <summary>
    /// Clears isJumpAnime 0.8 s later.
    /// </summary>
    IEnumerator JumpingEndTime()
    {
        yield return new WaitForSeconds(0.8f);
        isJumpAnime = false;
    }

    /// <summary>
    /// Flashes the character for about 2 s in ten cycles of 0.1 s transparent and 0.1 s normal.
    /// Characters 0 and 1 swap the whole material on the low_poly3 child. Others swap the shader
    /// and texture of the girl child's material, and the originals are restored at the end.
    /// </summary>
    IEnumerator blinkEffect()
    {

        if (charSelect == 0 || charSelect == 1)
        {
            Material charMat = _character.FindChild("low_poly3").gameObject.GetComponent<Renderer>().material;
            Shader charShader = _character.FindChild("low_poly3").gameObject.GetComponent<Renderer>().material.shader;
            for (int i = 0; i < 10; i++)
            {
                _character.FindChild("low_poly3").gameObject.GetComponent<Renderer>().material = charMat;
                yield return new WaitForSeconds(0.1f);
                _character.FindChild("low_poly3").gameObject.GetComponent<Renderer>().material = transparentMat;
                yield return new WaitForSeconds(0.1f);
            }
            _character.FindChild("low_poly3").gameObject.GetComponent<Renderer>().material.shader = charShader;
            _character.FindChild("low_poly3").gameObject.GetComponent<Renderer>().material = charMat;

        }
        else
        {
            Material charMat = _character.FindChild("girl").gameObject.GetComponent<Renderer>().material;
            Texture charTex;
            Shader charShader;

            charTex = charMat.mainTexture;
            charShader = charMat.shader;

            Shader transparentShader = transparentMat.shader;

            for (int i = 0; i < 10; i++)
            {
                charMat.shader = transparentShader;
                charMat.mainTexture = transparentTex;
                yield return new WaitForSeconds(0.1f);
                charMat.shader = charShader;
                charMat.mainTexture = charTex;

                yield return new WaitForSeconds(0.1f);
            }

            charMat.shader = charShader;
            charMat.mainTexture = charTex;
        }
    }


    /// <summary>
    /// Plays the running sound every 5 s while the animation state is None, and stops once the game
    /// is over.
    /// </summary>
    IEnumerator runSound()
    {
        while (mainScript.gameState != GameState.GameOver)
        {
            if (playerAnimation == PlayerAnimations.None)
            {
                audioMngr.Running();
            }
            yield return new WaitForSeconds(5f);
        }
    }



}
