/*
 * Runs one bowling turn as a per-frame state machine keyed on inputState. The player taps a ball
 * to pick it, the ball glides to its start spot, and the player drags it inside a clamped area.
 * The ball is launched with an impulse scaled by drag speed, then steered, followed by the camera,
 * sampled for replay and scored once it leaves play. ActivateBallSelection and StartControl set a
 * state and enable the component so Update runs; InitControl applies each state's one-time setup
 * as Update moves between states. After scoring, a CleanerController takes over, and its callback
 * or the resetCameraForControl state hands the next turn to GameManager. EventManager events
 * switch the component on and off, and in online multiplayer a countdown ends idle turns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
 
/// <summary>
/// The enabled flag gates all per-frame work, and most state changes happen inside Update rather
/// than through outside calls.
/// </summary>
public class InputControl : MonoBehaviour
{
    #region Public Variables

    #region Replay Variables
    //added for ReplayCameraFire
    public Replay _Replay;

    /// <summary>
    /// Pose last picked by SelectReplayCameraTransform for the replay camera.
    /// </summary>
    Vector3 mvCurrentReplayCameraPosition;
    Vector3 mvCurrentReplayCameraRotation;
    /// <summary>
    /// Replay camera and ball created for a replay; RemoveReplay destroys whichever of them still
    /// exist.
    /// </summary>
    GameObject mReplayCamera;
    GameObject mReplayBall;
    /// <summary>
    /// Indices of replay camera poses not yet used in this round; it is refilled with every index
    /// once empty, so no pose repeats until all have been shown.
    /// </summary>
    List<int> _CurrentList = new List<int>();

    #endregion


    public GameObject userArea;
    /// <summary>
    /// Live pins sampled for replays; the recording loop reads indices 0 to 9, so this array and
    /// the replay pin lists each need at least ten entries.
    /// </summary>
    public Transform[] _pin;

    public ScreenManager subScreenManager; 

    /// <summary>
    /// Allowed z range for the ball while dragged in Hold; the forward value is the upper clamp
    /// bound and also sets the automatic-throw limit.
    /// </summary>
    public float ballforwardDepthValue;
    public float ballbackwardDepthValue; 
    /// <summary>
    /// Allowed x range for the ball while dragged.
    /// </summary>
    public float ballMaxXValue;
    public float ballMinXValue;
    /// <summary>
    /// Angular drag set at each launch; after launch it is lowered by one per second down to zero.
    /// </summary>
    public float defaultAngularDrag;

    /// <summary>
    /// Seconds allowed per turn in online multiplayer; controlTimer counts down from it and is
    /// reset at each launch and at game start.
    /// </summary>
    public int maxAllowedControlTime =15;
    public float controlTimer = 10f;
    
    public CleanerController cleanerController;
    #endregion

    #region User Defined Variable
    /// <summary>
    /// Last instance whose Awake ran, returned by GetInstance.
    /// </summary>
    private static InputControl instance;
    private GameObject gamePlayBall;
    private Transform Balltransform;
    private Transform userCamera;
    private List<Transform> availablePins;
    /// <summary>
    /// Accumulator that paces replay sampling after launch: a sample is taken whenever it reaches
    /// 1, then it restarts at 0.
    /// </summary>
    float mfswitchTime = 0.0f;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Offset from the ball centre to the point the press first hit, at the ball's height; it is
    /// subtracted during the drag so the ball does not jump to the finger.
    /// </summary>
    private Vector3 cutOffScreen = new Vector3();
    /// <summary>
    /// Sums of mouse axis movement while held, cleared on entering Hold and after launch.
    /// </summary>
    float dx = 0, dy = 0;
    public bool receivingInput;
    /// <summary>
    /// ballDefaultPosition is the start spot and camDefault* is the camera pose captured on
    /// entering Idle. ballTargetPos and cameraTargetPosition are the CamFollow goals, and
    /// startPositionInWorld is the drag origin used for throw direction.
    /// </summary>
    private Vector3 ballDefaultPosition, camDefaultPosition, camDefaultRotation, ballTargetPos, cameraTargetPosition, startPositionInWorld;
    private Vector3 cleanerDefaultPosition, pickerDefaultPosition;
    public InputState inputState;
    /// <summary>
    /// Post-shot timer: 0 before the ball leaves play, then counts up in seconds, and set to -1
    /// once the shot is scored so scoring runs only once per shot.
    /// </summary>
    private float delayTime = 0;
    /// <summary>
    /// Keeps the timeout warning to one showing per countdown.
    /// </summary>
    bool isWarningmsgDisplayed = false;

    private bool mbthrowactivated = false;
    // for velocity of ball half bowling //
    private Vector3 temp;
    /// <summary>
    /// Scratch value reused for the drag angle and for angular drag.
    /// </summary>
    private float f_temp;
    /// <summary>
    /// Time.time when the drag first moved past the boundary; launch speed is measured from this
    /// moment.
    /// </summary>
    float timeBeforeThrow = 0;
    Vector3 throwDir;

    #region For Skill Game
    /// <summary>
    /// Swipe start and end, first as screen points and then as world points.
    /// </summary>
    Vector3 startPos, endPos;
    float shift = 0f;
    #endregion
    /// <summary>
    /// Set once the dragged ball is more than 0.1 from its start z; a release only throws when this
    /// is set.
    /// </summary>
    bool isfirstBoundryCrossed = false;
    /// <summary>
    /// 1-based number parsed from the tapped selection ball's collider name; 0 until a ball is
    /// tapped.
    /// </summary>
    int selectedBallNumber = 0;

    private float mfforcelevel;
    #endregion
    
    #region Events

    /// <summary>
    /// Registers the singleton and subscribes to game start and game over; EventManager.instance
    /// must already exist at this point.
    /// </summary>
    private void Awake()
    {
        instance = this;
        EventManager.instance.GameStart += GameStart;
        EventManager.instance.GameOver += GameOver;
    }

    /// <summary>
    /// Opens ball choice for a new turn with the given camera; this state does not touch
    /// gamePlayBall.
    /// </summary>
    public void ActivateBallSelection(Transform camera)
    {
        userCamera = camera;

        inputState = InputState.SelectBall;
        InitControl(inputState);
        this.enabled = true;
    }

    public void StopControl()
    {
        this.enabled = false;
    }

    /// <summary>
    /// Begins a shot with the given ball and camera, resetting delayTime so scoring can run again.
    /// The start spot is the ball's position plus two units on z: a ball at z -10 glides to -8 at 5
    /// units per second, taking 0.4 seconds.
    /// </summary>
    public void StartControl(GameObject ball, Transform camera)
    {
        delayTime = 0;
        gamePlayBall = ball;
        userCamera = camera;
        inputState = InputState.SetRequiredPosition;
        InitControl(inputState);
        ballDefaultPosition = gamePlayBall.transform.position + new Vector3(0, 0, 2);
        this.enabled = true;
    }

    /// <summary>
    /// One-time setup when entering a state; CamFollow, AfterTHrowCamFollow and
    /// resetCameraForControl have no case here and get none.
    /// </summary>
    void InitControl(InputState state)
    {
        switch (state)
        {
            case InputState.SetRequiredPosition:
                GameManager.instance.screenManager.LoadScreen("GamePlayScreenFull");
                gamePlayBall.transform.rotation = Quaternion.identity;
                break;
            case InputState.SelectBall:
                // Collision records and the gutter flag are cleared so the coming shot starts
                // fresh.
                GameManager.instance.ResetCollisionArray();
                checkInGutter = false;
                break;
            case InputState.Idle:
                GameManager.instance.ResetCollisionArray();
                // This camera pose is the one resetCameraForControl later returns to.
                camDefaultPosition = userCamera.position;
                camDefaultRotation = userCamera.eulerAngles;
                // With the user area collider off and the ball collider on, the Idle raycast can
                // hit the ball; kinematic with no gravity holds it still until launch.
                userArea.GetComponent<Collider>().enabled = false;
                gamePlayBall.GetComponent<Collider>().enabled = true;
                gamePlayBall.GetComponent<Rigidbody>().isKinematic = true;
                gamePlayBall.GetComponent<Rigidbody>().useGravity = false;
                checkInGutter = false;
                //Resetting list and count for every shot
                if (_Replay.mvBallPos.Count > 0)
                {
                    // Replay samples from the previous shot are dropped so the next recording
                    // starts empty.
                    _Replay.ClearList();
                }
                // Starting at 0 delays the first replay sample until 30 times the elapsed seconds
                // reaches 1.
                mfswitchTime = 0f;
                break;
            case InputState.Hold:
                dx = 0;
                dy = 0;
                // Colliders swap so the ball itself cannot be what the drag raycast hits.
                userArea.GetComponent<Collider>().enabled = true;
                gamePlayBall.GetComponent<Collider>().enabled = false;
                break;
            case InputState.Throw:
                // Launch restarts the turn countdown for the next turn.
                controlTimer = maxAllowedControlTime;
                isWarningmsgDisplayed = false;
                userArea.GetComponent<Collider>().enabled = false;
                gamePlayBall.GetComponent<Collider>().enabled = true;
                // Physics takes over the ball from here.
                gamePlayBall.GetComponent<Rigidbody>().isKinematic = false;
                gamePlayBall.GetComponent<Rigidbody>().useGravity = true;
                gamePlayBall.GetComponent<Rigidbody>().angularDrag = defaultAngularDrag;
                // The chosen ball moves to the front of the player's three selected indexes while
                // the others keep their order: from [a, b, c], ball 2 gives [b, a, c] and ball 3
                // gives [c, a, b]. Ball 1, or 0 when nothing was tapped, leaves them unchanged.
                int firstBallIndex = GameManager.instance.CurrentPlayer.selectedBallIndexes[0];
                int secondBallIndex = GameManager.instance.CurrentPlayer.selectedBallIndexes[1];
                int thirdBallIndex = GameManager.instance.CurrentPlayer.selectedBallIndexes[2];
                switch (selectedBallNumber - 1)
                {
                    case 0:
                        break;

                    case 1:
                        GameManager.instance.CurrentPlayer.selectedBallIndexes[0] = secondBallIndex;
                        GameManager.instance.CurrentPlayer.selectedBallIndexes[1] = firstBallIndex;
                        GameManager.instance.CurrentPlayer.selectedBallIndexes[2] = thirdBallIndex;
                        break;
                    case 2:
                        GameManager.instance.CurrentPlayer.selectedBallIndexes[0] = thirdBallIndex;
                        GameManager.instance.CurrentPlayer.selectedBallIndexes[1] = firstBallIndex;
                        GameManager.instance.CurrentPlayer.selectedBallIndexes[2] = secondBallIndex;
                        break;
                    default:
                        break;
                }
                 
                GameManager.instance.UpdateSelectionBallTextures();
                // Recording starts only when the stored Recorder value is 1.
                if (EventManager.instance.DataStorage("Recorder", 0, true) == 1)
                {
                    EveryPlayHandler.Instance.StartRecording();
                }
                SoundManager.instance.BallLaunchSound();
                GameManager.instance.screenManager.LoadScreen("EmptyScreen");
                break;
            case InputState.CleanerProcess:
                gamePlayBall.transform.rotation = Quaternion.identity;
                break;
        }
    }

    #endregion
 

    # region Unity API
    void Update()
    {
        // The countdown runs only before launch, and only in multiplayer that is not on one
        // device.
        if (inputState == InputState.SelectBall || inputState == InputState.Idle || inputState == InputState.Hold)
        {
            if (GameManager.instance.Game.gameType == GameType.MultiPlayer && GameManager.instance.Game.gameSubType != GameSubType.OnDevice)
            {
                controlTimer -= Time.deltaTime;
                // The warning appears once, when fewer than six seconds remain.
                if (!isWarningmsgDisplayed && controlTimer < 6)
                {
                    isWarningmsgDisplayed = true;
                    GameManager.instance.subScreenManager.LoadScreen("WarningPopUpScreen");
                }
                // FloorToInt gives 0 only for values from 0 up to just under 1, so this fires
                // during the last second. CashPlay ends the game and rewinds the timer to 10.
                // Other modes pause and ask to quit the session, sending the timeout heading and
                // subheading joined by an underscore.
                if (Mathf.FloorToInt(controlTimer) == 0)
                {
                    if (GameManager.instance.Game.gameSubType != GameSubType.CashPlay)
                    {
                        EventManager.instance.GamePauseTrigger();
                       string _data= GameManager.instance.timeOutHeading + "_" + GameManager.instance.timeOutSubHeading;
                       MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession, _data);
                    }
                    else
                    {
                        EventManager.instance.GameOverTrigger();
                        controlTimer = 10;
                    }
                }
            }
        }

        switch (inputState)
        {
            #region SelectBall
            case InputState.SelectBall:
                // While the button is held, a hit on a SelectionBall-tagged collider picks that
                // ball; its name must parse as an integer, or int.Parse throws.
                if (Input.GetMouseButton(0))
                {
                    ray = userCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.tag == "SelectionBall")
                        {
                            selectedBallNumber = int.Parse (hit.collider.name);
                            SoundManager.instance.ClickSound();
                            GameManager.instance.gamePlayBall.GetComponent<Renderer>().enabled = true;
                            // GameManager receives the ball's main texture and a zero-based index.
                            GameManager.instance.SelectBall(hit.transform.GetComponent<Renderer>().material.GetTexture("_MainTex"),selectedBallNumber - 1);
                        }
                    }
                }
                break;
            #endregion
            #region SetRequried Position
            case InputState.SetRequiredPosition:
                // Glides the ball at 5 units per second; once it is within 0.01 on z it snaps to
                // the spot and enters Idle.
                gamePlayBall.transform.position = Vector3.MoveTowards(gamePlayBall.transform.position,
                                                                                       ballDefaultPosition, 5f * Time.deltaTime);

                if (Mathf.Abs(gamePlayBall.transform.position.z - ballDefaultPosition.z) <= 0.01f)
                {
                    gamePlayBall.transform.position = ballDefaultPosition;
                    inputState = InputState.Idle;
                    InitControl(inputState);
                }
                break;
            #endregion
            #region Idle
            case InputState.Idle:
                ray = userCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                // A press that starts on the ball-tagged collider begins the drag; after the Hold
                // setup, the second raycast records where the press lands relative to the ball.
                if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit) && hit.collider.tag == "ball")
                {
                    isfirstBoundryCrossed = false;
                    inputState = InputState.Hold;
                    InitControl(inputState);
                    ray = userCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    if (Physics.Raycast(ray, out hit))
                    {
                       cutOffScreen = new Vector3(hit.point.x, gamePlayBall.transform.position.y, hit.point.z) - gamePlayBall.transform.position;
                       
                    }
                }
                break;
            #endregion
            #region Hold
            case InputState.Hold:

                // A second finger cancels the drag and sends the ball back to its start z through
                // CamFollow; return skips the rest of Update for this frame.
                if (Input.touchCount > 1) {
                    inputState = InputState.CamFollow;
                    ballTargetPos = gamePlayBall.transform.position;
                    ballTargetPos.z = ballDefaultPosition.z;
                    
                    // Camera Position Set
                    cameraTargetPosition = userCamera.position;
                    cameraTargetPosition.x = ballTargetPos.x;
                    return;
                }
                
                
                if (Input.GetMouseButton(0))
                {
                    
                    // The drag ray uses Camera.main, not userCamera.
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    dx += Input.GetAxis("Mouse X");
                    dy += Input.GetAxis("Mouse Y");
                 
                    // Whenever either axis reports no movement this frame, the drag origin moves
                    // to the ball's current x and y at the start z, so direction is measured from
                    // the latest pause rather than from the press.
                    if (Input.GetAxis("Mouse X") == 0 || Input.GetAxis("Mouse Y") == 0)
                    {
                        startPositionInWorld = gamePlayBall.transform.position;
                        startPositionInWorld.z = ballDefaultPosition.z;
                    }
                    
                    if (Physics.Raycast(ray, out hit))
                    {
                        // The ball follows the hit point minus the press offset, clamped to the
                        // allowed x and z ranges, and its height stays unchanged.
                        temp.x = Mathf.Clamp(hit.point.x - cutOffScreen.x, ballMinXValue, ballMaxXValue);
                        temp.y = gamePlayBall.transform.position.y;
                        temp.z = Mathf.Clamp(hit.point.z - cutOffScreen.z, ballbackwardDepthValue,ballforwardDepthValue);

                        // Ball Position
                        gamePlayBall.transform.position = temp;

                        // Angle from straight down the lane; for example, direction (0.5, 0,
                        // 0.866) gives 30 degrees, which is not under 30 and so never throws.
                        throwDir = (gamePlayBall.transform.position - startPositionInWorld).normalized;
                        f_temp = Vector3.Angle(throwDir, Vector3.forward);
                        // Crossing 0.1 from the start z starts the launch clock; a zero or
                        // backward direction afterwards clears the crossing, so the clock restarts
                        // on the next crossing.
                        if (!isfirstBoundryCrossed)
                        {
                            if (Mathf.Abs(gamePlayBall.transform.position.z - ballDefaultPosition.z) > 0.1f)
                            {
                                isfirstBoundryCrossed = true;
                                timeBeforeThrow = Time.time;
                            }
                        }
                        else
                        {
                            if (throwDir.Equals(Vector3.zero) || throwDir.z < 0)
                            {
                                isfirstBoundryCrossed = false;
                            }
                        }
                        // The auto-launch check holds while the ball's |z| is below
                        // |ballforwardDepthValue - 0.2|; with a forward limit of 3, any |z| under
                        // 2.8 passes. The throw then starts if the drag points forward within 30
                        // degrees.
                        if (Mathf.Abs(ballforwardDepthValue - 0.2f) -Mathf.Abs( gamePlayBall.transform.position.z) > 0)
                        {
                            throwDir = (gamePlayBall.transform.position - startPositionInWorld).normalized;
                            if (!throwDir.Equals(Vector3.zero) && throwDir.z > 0 && f_temp<30)
                            {
                                inputState = InputState.Throw;
                                InitControl(inputState);
                            }
                        }
                        else if (Input.GetMouseButtonUp(0))
                        {
                            // Otherwise, a release this frame sends the ball back to its start z
                            // and lines up the camera's x with it.
                            inputState = InputState.CamFollow;
                            ballTargetPos = gamePlayBall.transform.position;
                            ballTargetPos.z = ballDefaultPosition.z;
                            cameraTargetPosition = userCamera.position;
                            cameraTargetPosition.x = ballTargetPos.x;
                        }
                        
                    }
                }
                //end input
                
                if (Input.GetMouseButtonUp(0))
                {
                    // On release the direction is recomputed. A drag that points forward within 30
                    // degrees, is more than 0.11 past the start z and has crossed the first
                    // boundary launches the ball; any other release glides it back through
                    // CamFollow.
                    throwDir = (gamePlayBall.transform.position - startPositionInWorld).normalized;
                    f_temp = Vector3.Angle(throwDir, Vector3.forward);
                    if (!throwDir.Equals(Vector3.zero) && throwDir.z > 0 && f_temp<30)
                    {
                        if (Mathf.Abs (gamePlayBall.transform.position.z - ballDefaultPosition.z) > 0.11f && isfirstBoundryCrossed) {
                            inputState = InputState.Throw;
                            InitControl (inputState);
                        } else {
                            inputState = InputState.CamFollow;
                            InitControl (inputState);

                            ballTargetPos = gamePlayBall.transform.position;
                            ballTargetPos.z = ballDefaultPosition.z;
                            
                            cameraTargetPosition = userCamera.position;
                            cameraTargetPosition.x = ballTargetPos.x;
                        }
                    }
                        else
                    {
                        
                        inputState = InputState.CamFollow;
                        InitControl(inputState);
                        ballTargetPos = gamePlayBall.transform.position;
                        ballTargetPos.z = ballDefaultPosition.z;
                        
                        cameraTargetPosition = userCamera.position;
                        cameraTargetPosition.x = ballTargetPos.x;
                    }

                }
                
                break;
            #endregion

            #region Camera Follow
            case InputState.CamFollow:

                // Ball and camera each move 2 units per second, and MoveTowards lands exactly on
                // the target once within one step. The exact Equals checks therefore end the glide
                // and return to Idle, where the camera pose is captured again.
                if (!userCamera.transform.position.Equals(cameraTargetPosition) || !gamePlayBall.transform.position.Equals(ballTargetPos)) {
                    userCamera.position = Vector3.MoveTowards(userCamera.position,
                        cameraTargetPosition, 2f*Time.deltaTime);
                    gamePlayBall.transform.position = Vector3.MoveTowards(gamePlayBall.transform.position,
                        ballTargetPos, 2f * Time.deltaTime);
                }
                else {
                    inputState = InputState.Idle;
                    InitControl(inputState);
                }
                

                break;
            #endregion
            #region Throw
            case InputState.Throw:
                // BallController is added once per shot and removed when the ball leaves play.
                if (gamePlayBall.GetComponent<BallController>() == null) {
                    gamePlayBall.AddComponent<BallController> ();
                }
                throwDir = (gamePlayBall.transform.position - startPositionInWorld).normalized;
                //time flown by due to dragging
                
                float ti = Time.time - timeBeforeThrow;
                 
                //displacemnt by us due to dragging
                float di = Mathf.Abs(gamePlayBall.transform.position.z - ballDefaultPosition.z);
                // Launch speed is the z distance from the start spot divided by the seconds since
                // the boundary was crossed; 1.2 over 0.1 s gives 12, which falls in the above-10
                // band. Zero time gives infinity and the top band, or NaN with zero distance,
                // which fails every test and uses the lowest band.
                float vi = di / ti;
                
                // The impulse is mass times a factor from 9 to 10.8 along the drag direction, so
                // the speed gained equals that factor whatever the mass.
                if (vi > 13f) {
                    gamePlayBall.GetComponent<Rigidbody>().AddForce(10.8f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                } else if (vi > 10f) {
                    gamePlayBall.GetComponent<Rigidbody> ().AddForce (10.6f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                } else if (vi > 7f) {
                    gamePlayBall.GetComponent<Rigidbody> ().AddForce (10.4f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                } else if (vi > 5f) {
                    gamePlayBall.GetComponent<Rigidbody> ().AddForce (10.2f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                } else  if (vi > 3f) {
                    gamePlayBall.GetComponent<Rigidbody> ().AddForce (10f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                } else if (vi > 2f) {
                    gamePlayBall.GetComponent<Rigidbody> ().AddForce (9.5f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                } else {
                    gamePlayBall.GetComponent<Rigidbody>().AddForce(9f*gamePlayBall.GetComponent<Rigidbody>().mass * throwDir, ForceMode.Impulse);
                }
                
                // Pins become active and the shot moves into follow and scoring.
                GameManager.instance.ActivatePins();
                dx = 0;
                dy = 0;
                inputState = InputState.AfterTHrowCamFollow;
                InitControl(inputState);

                break;
            #endregion
            #region After Throw CamFollow
            case InputState.AfterTHrowCamFollow:
                //to record the ball and Pin Position from start to reset.

                if (gamePlayBall != null)
                {
                    // Sampling runs while the ball is at z 7 up to 13 or above height -0.2, and
                    // each sample stores the ball's pose plus all ten pins.
                    if ((gamePlayBall.transform.position.z >= 7 && gamePlayBall.transform.position.z < 13) || gamePlayBall.transform.position.y > -.2f)
                    {
                        if (mfswitchTime >= 1f)
                        {

                            _Replay.mvBallPos.Add(gamePlayBall.transform.position);
                            _Replay.mvBallRotation.Add(gamePlayBall.transform.eulerAngles);

                            for(int i = 0; i < 10; i++)
                            {
                                _Replay._Pin[i].pinPosition.Add(_pin[i].position);
                                _Replay._Pin[i].pinRotation.Add(_pin[i].eulerAngles);
                            }

                             mfswitchTime = 0f;
                        }

                        // Adding 30 per second samples about every 1/30 s; at 60 fps the
                        // accumulator gains 0.5 per frame, so every second frame records.
                        mfswitchTime += 30 * Time.deltaTime;
                    }
                }

                
                // Short of z 10 the ball gets a steady forward force. Between 0.003 and 0.52 off
                // centre it also gets a sideways force toward the side it is already on. Both
                // forces are divided by mass, so their acceleration scales with the inverse square
                // of mass.
                if (gamePlayBall.transform.position.z < 10f) {
                    gamePlayBall.GetComponent<Rigidbody>().AddForce(25f / gamePlayBall.GetComponent<Rigidbody>().mass * Vector3.forward, ForceMode.Force);
                    
                    
                    if (gamePlayBall.transform.position.x > -0.52f) {
                        if (gamePlayBall.transform.position.x < -0.003f) {
                            gamePlayBall.GetComponent<Rigidbody>().AddForce(6 / gamePlayBall.GetComponent<Rigidbody>().mass * Vector3.left, ForceMode.Force);
                        }
                    }
                    if (gamePlayBall.transform.position.x < 0.52f) {
                        if (gamePlayBall.transform.position.x > 0.003f) {
                            gamePlayBall.GetComponent<Rigidbody>().AddForce(6 / gamePlayBall.GetComponent<Rigidbody>().mass * Vector3.right, ForceMode.Force);
                        }
                    }

                }
               
                // Past z -3, angular drag falls by one per second, clamped to 0 to 1.
                if (gamePlayBall.transform.position.z > -3f) {
                    f_temp = gamePlayBall.GetComponent<Rigidbody>().angularDrag;
                    f_temp -= Time.deltaTime;
                    f_temp = Mathf.Clamp(f_temp , 0 , 1);
                    gamePlayBall.GetComponent<Rigidbody>().angularDrag = f_temp;
                    
                }
                
                // Behind z -7 nothing else runs this frame.
                if (gamePlayBall.transform.position.z < -7f) {
                    return;
                }
                
                // Swipe steering works only on the lane, with |x| under 0.7, and before z 5.
                if (gamePlayBall.transform.position.x < .7f &&
                    gamePlayBall.transform.position.x > -0.7f &&
                    gamePlayBall.transform.position.z < 5) {
                        
                    if (Input.GetMouseButtonDown(0))  {
                        startPos = Input.mousePosition;
                    }
                    if (Input.GetMouseButtonUp(0)) {
                        endPos = Input.mousePosition;
                        // Equal screen x counts as a leftward swipe.
                        int direction = (endPos.x - startPos.x) > 0 ? 1 : -1;
                        startPos = userCamera.GetComponent<Camera>().ScreenPointToRay(startPos).GetPoint(1);
                        endPos = userCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition).GetPoint(1);
                        // The swipe is measured between world points 1 unit along each camera ray;
                        // speed is a quarter of that distance times 0.75, capped at 1. It is
                        // signed by direction and added to the ball's x velocity, so a 2-unit
                        // swipe to the left adds -0.375.
                        float swipeSpeed = ((startPos - endPos).magnitude / 4f) * 0.75f;
                        swipeSpeed = (swipeSpeed > 1f) ? 1f : swipeSpeed;
                        shift = (swipeSpeed) * direction;
                            
                        if (shift > 0) {
                            temp = gamePlayBall.GetComponent<Rigidbody>().velocity;
                            temp.x += shift;
                            gamePlayBall.GetComponent<Rigidbody>().velocity = temp;
                        }
                        else {
                            temp = gamePlayBall.GetComponent<Rigidbody>().velocity;
                            temp.x += shift;
                            gamePlayBall.GetComponent<Rigidbody>().velocity = temp;
                        }
                        shift = 0;
                    }
                }
                else if (!checkInGutter)
                {
                    // Leaving the lane sideways before z 10 plays a crowd sound once per shot:
                    // FrameState.None before z 8, Normal after.
                    if (gamePlayBall.transform.position.x > 0.7f || gamePlayBall.transform.position.x < -0.7f)
                    {
                        if (gamePlayBall.transform.position.z < 10f)
                        {
                            if (gamePlayBall.transform.position.z < 8)
                            {
                                checkInGutter = true;
                                SoundManager.instance.AudienceEffectSound(FrameState.None);
                            }
                            else
                            {
                                checkInGutter = true;
                                SoundManager.instance.AudienceEffectSound(FrameState.Normal);
                            }
                        }
                    }
                }
                
                
                // While the ball is short of z 11 and above height 0.05, the camera trails it no
                // more than 6 units behind; otherwise the ball counts as out of play.
                if (gamePlayBall.transform.position.z < 11 && gamePlayBall.transform.position.y > 0.05) {
                    if (gamePlayBall.transform.position.z - userCamera.transform.position.z >= 6f)
                    {
                        temp = userCamera.transform.position;
                        temp.z = gamePlayBall.transform.position.z - 6;
                        userCamera.transform.position = temp;
                    }
                } 
                else {
                    if (delayTime >= 0)
					{
						
                        // On the first out-of-play frame the BallController is removed, collisions
                        // are cleared and the fall sound plays.
                        if (delayTime <= 0) {
                            BallController bc = gamePlayBall.GetComponent<BallController>();
                            if (bc != null)
                            {
                                Destroy(bc);
                            }                         
                            GameManager.instance.ResetCollisionArray();
                            SoundManager.instance.BallFallSound();
                        }
					delayTime += Time.deltaTime;
					// After 1.5 seconds out of play the shot is scored.
					if (delayTime > 1.5f) 
					{
						int currentFrame = GameManager.instance.CurrentPlayer.frame;
						// frame is 1-based; if no entry exists for the current frame one is
						// appended so index frame - 1 exists, which covers at most one missing
						// frame.
						if(GameManager.instance.CurrentPlayer.frames.Count < currentFrame)	
						{
							FrameManager  tempFrameManagerObject=	new FrameManager();
							tempFrameManagerObject.state = FrameState.None;
							GameManager.instance.CurrentPlayer.frames.Add (tempFrameManagerObject);
						}
						
						// The shot value comes from GetAvailablePins and is sent as text in
						// BlueTooth and WiFi games.
						int shotValue = GameManager.instance.GetAvailablePins();

						GameManager.instance.CurrentPlayer.frames[currentFrame-1].shotScore.Add (shotValue);

						if(GameManager.instance.Game.gameSubType == GameSubType.BlueTooth || GameManager.instance.Game.gameSubType == GameSubType.WiFi)
						{
							MultiplayerCommunicator.Instance.SendRequest (eMULTIPLAYER_REQ_TYPE.SendShotScore, shotValue + string.Empty);
						}
						
						GameManager.instance.CurrentPlayer.shotNumber++;
						
						if(GameManager.instance.Game.gameSubType == GameSubType.Practice)
						{
							GameManager.instance.screenManager.LoadScreen("TAPScoreCardScreen");
						}
						else
						{
							GameManager.instance.screenManager.LoadScreen("ScoreCardScreen");
						}
						
						
					// Marking the timer finished before scoring keeps this block from running on
					// later frames.
					delayTime = -1f;
					// A true result starts a replay: pins freeze in place, a replay camera is made
					// and posed, and the cleaner runs its Replay pass. Otherwise the cleaner type
					// depends on shotNumber as it stands after UpdateScore, which may have changed
					// it since the increment above.
					if(GameManager.instance.UpdateScore(GameManager.instance.CurrentPlayer, false))
					{
							//strike and spare UpDated here
							foreach(Transform tempPin in _pin)
							{
								tempPin.GetComponent<Rigidbody>().isKinematic = true;
								tempPin.GetComponent<Rigidbody>().useGravity=false;
							}
							mReplayCamera =  Instantiate (		_Replay._ReplayCamera);
							SelectReplayCameraTransform();
							cleanerController.Init(eCleanerType.Replay,CleanerCallBack);
						}
						else
						{
						// Shot 0 resets the whole rack.
						if (GameManager.instance.CurrentPlayer.shotNumber == 0) {
							if (cleanerController != null) {
								cleanerController.Init (eCleanerType.CleanAndReset, CleanerCallBack);
								GameManager.instance.ActivatePinPhysic ();
							}
							else Debug.Log("Assign cleanerController Refrence in Input Control");
						}
						else if (GameManager.instance.CurrentPlayer.shotNumber == 1)
						{
							if (cleanerController != null) {
								// On a second shot in the last frame, a frame total under 10 uses
								// PickAndClean and 10 or more resets the rack; earlier frames
								// always use PickAndClean.
								if (GameManager.instance.CurrentPlayer.frame == GameManager.instance.CurrentPlayer.maxFrames) {
									int sum = GameManager.instance.CurrentPlayer.frames [GameManager.instance.CurrentPlayer.frame - 1].sum ();
									if (sum < 10)
										cleanerController.Init (eCleanerType.PickAndClean, CleanerCallBack);
									else {
										cleanerController.Init (eCleanerType.CleanAndReset, CleanerCallBack);
										GameManager.instance.ActivatePinPhysic ();
									}
								} else
									cleanerController.Init (eCleanerType.PickAndClean, CleanerCallBack);
							}
							else Debug.Log("Assign cleanerController Refrence in Input Control");
						}
						else if (GameManager.instance.CurrentPlayer.shotNumber == 2)
						{
							if (cleanerController != null) {
								// On a third shot in the last frame, a total from 10 to 19 uses
								// PickAndClean only when frames[9] is a strike; every other case
								// resets. frames[9] is a fixed index, not frame - 1.
								if (GameManager.instance.CurrentPlayer.frame == GameManager.instance.CurrentPlayer.maxFrames) {
									int sum = GameManager.instance.CurrentPlayer.frames [GameManager.instance.CurrentPlayer.frame - 1].sum ();
									if (sum >= 10 && sum < 20) {
										if (GameManager.instance.CurrentPlayer.frames [9].state == FrameState.Strike) {
											cleanerController.Init (eCleanerType.PickAndClean, CleanerCallBack);
										} else {
											cleanerController.Init (eCleanerType.CleanAndReset, CleanerCallBack);
											GameManager.instance.ActivatePinPhysic ();
										}
									} else {
										cleanerController.Init (eCleanerType.CleanAndReset, CleanerCallBack);
										GameManager.instance.ActivatePinPhysic ();
									}
								} else {
									cleanerController.Init (eCleanerType.CleanAndReset, CleanerCallBack);
									GameManager.instance.ActivatePinPhysic ();
								}
							}
							else Debug.Log("Assign cleanerController Refrence in Input Control");
						}
						else if (GameManager.instance.CurrentPlayer.shotNumber == 3)
						{
							// shotNumber 3 uses CleanOnly; values above 3 start no cleaner.
							if(cleanerController != null)
								cleanerController.Init(eCleanerType.CleanOnly,CleanerCallBack);
						}
						}
					}
					}
				}
				break;
			#endregion
            #region Camera back To Default
            case InputState.resetCameraForControl:
                // The camera returns at 10 units and 10 degrees per second, moving angles
                // component-wise on the 0 to 360 values that eulerAngles reports; a tap snaps it
                // home.
                userCamera.position = Vector3.MoveTowards(userCamera.position, camDefaultPosition, 10 * Time.deltaTime);
                userCamera.eulerAngles = Vector3.MoveTowards(userCamera.eulerAngles, camDefaultRotation, 10 * Time.deltaTime);
                if (Input.GetMouseButtonDown(0))
                {
                    userCamera.position = camDefaultPosition;
                    userCamera.eulerAngles = camDefaultRotation;
                }
                // Once the camera is home the component stops. On a shared device at shot 0, ball
                // selection reopens unless the game has ended; otherwise GameManager gets no
                // texture and index -1. CleanerCallBack takes the same route on a direct reset.
                if (userCamera.position.Equals(camDefaultPosition))
                {
                    this.enabled = false;
                    if (GameManager.instance.Game.gameSubType == GameSubType.OnDevice && GameManager.instance.CurrentPlayer.shotNumber == 0)
                    {
                        GameManager.instance.SetGamePlayBall();
                        if (!EventManager.instance.isGameoverHappened)
                        {
                            ActivateBallSelection(userCamera);
                            GameManager.instance.SetUICamera(CameraMovementType.targetbased, false);
                        }
                    }
                    else
                    {
                        GameManager.instance.SelectBall(null,-1);
                    }
                }
                break;
                #endregion
        }
    }
    
    public static InputControl GetInstance()
    {
        return instance;
    }
    #endregion

    #region Camerea Replay Section

    #region MyRegion
            /// <summary>
            /// Each call shows the next replay angle, chosen at random among unused indices, and
            /// spawns a replay ball, until _ReplayCount reaches the number of poses. The call after
            /// that destroys the camera, resets the count, skips the rest of the cleaner and shows
            /// the strike or spare popup. The position and rotation lists share indices.
            /// </summary>
            public void SelectReplayCameraTransform()
            {
          

        if (_Replay._ReplayCount < _Replay._ReplayCameraPosition.Count)
                {  
                   
           

               if(_Replay._ReplayCameraPosition.Count ==0){
					return;
				}


                             int _Count = _CurrentList.Count;

                              if(_Count<=0){
					for(int i = 0;i < _Replay._ReplayCameraPosition.Count;i++){
						_CurrentList.Add(i);
					}
					_Count = _CurrentList.Count;
				}


                             // Integer Range excludes the max, so the pick stays inside the list,
                             // and removing it afterwards keeps it from coming up again this
                             // round.
                             int mSelectedTrnsfrmIndex = UnityEngine.Random.Range(0, _Count);

                    mvCurrentReplayCameraPosition =   _Replay._ReplayCameraPosition[_CurrentList[mSelectedTrnsfrmIndex]];
                    mvCurrentReplayCameraRotation =_Replay._ReplayCameraRotation[_CurrentList[mSelectedTrnsfrmIndex]];

                mReplayCamera.transform.position = mvCurrentReplayCameraPosition;
                    mReplayCamera.transform.eulerAngles = mvCurrentReplayCameraRotation;
                _CurrentList.RemoveAt(mSelectedTrnsfrmIndex);

                mReplayBall = Instantiate(_Replay._ReplayBall);
                    _Replay._ReplayCount++;

                }
                else
                {
                    Destroy(mReplayCamera);
                    _Replay._ReplayCount = 0;
                CleanerController.instance.SkipCleanerProcess();
                StrikeType();
                            }
        }
    #endregion

    void ReplayCameraGeneration()
    {
        mReplayCamera = Instantiate(_Replay._ReplayCamera);
    }

    /// <summary>
    /// Tears down whatever replay objects exist and resets the round so the next replay has every
    /// pose available, then shows the popup.
    /// </summary>
    public void RemoveReplay()
    {
        
        if(mReplayCamera != null)
        {
            Destroy(mReplayCamera);
        }
        if(mReplayBall != null)
        {
            Destroy(mReplayBall);
        }
        _Replay._ReplayCount = 0;
        _CurrentList.Clear();
        StrikeType();

    }

    #endregion
    #region Callbacks
    /// <summary>
    /// Only Spare and Strike show a popup; other throw types show nothing.
    /// </summary>
    void StrikeType () {
		if(GameManager.instance._ThrowType== eThrowType.Spare)
        {
            subScreenManager.LoadScreen("SparePopUpScreen");
        }
        else if(GameManager.instance._ThrowType == eThrowType.Strike)
        {
            subScreenManager.LoadScreen("StrikePopUpScreen");
        }
	}
    /// <summary>
    /// CleanerController calls this when done. False means the camera glides back first and
    /// resetCameraForControl finishes the hand-off; true hands off at once. Recording stops in both
    /// cases.
    /// </summary>
    void CleanerCallBack(bool isDirectReset) {
        if(!isDirectReset) {
            inputState = InputState.resetCameraForControl;
            InitControl(inputState);
        }
        else {
            if (GameManager.instance.Game.gameSubType == GameSubType.OnDevice && GameManager.instance.CurrentPlayer.shotNumber == 0) {
                GameManager.instance.SetGamePlayBall();
                if (!EventManager.instance.isGameoverHappened) {
                    ActivateBallSelection(userCamera);
                    GameManager.instance.SetUICamera(CameraMovementType.targetbased, false);
                }
            }
            else {
                GameManager.instance.SelectBall(null,-1);
            }
        }

        EveryPlayHandler.Instance.StopRecording();
	}
    #endregion
    /// <summary>
    /// Set once the gutter crowd sound has played this shot; cleared on entering SelectBall and
    /// Idle.
    /// </summary>
    bool checkInGutter;
    bool mbCameraUnsettled;

    /// <summary>
    /// On game start the component stays disabled until a turn begins, hooks pause and resume, and
    /// resets the countdown.
    /// </summary>
    void GameStart () {
        EventManager.instance.GamePause += GamePause;
        EventManager.instance.GameResume += GameResume;
        this.enabled = false;
        controlTimer = maxAllowedControlTime;
        isWarningmsgDisplayed = false;
    }

    void GamePause()
    {
        this.enabled = false;
    }

    void GameResume()
    {
        this.enabled = true;

    }

    void GameOver () {
        this.enabled = false;
    }

}
