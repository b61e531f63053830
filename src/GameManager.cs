/*
 * Runs a ten-pin bowling session in Unity through one scene-wide instance. Awake restores coins,
 * trophies, ball locks and the reflection setting from storage, or writes first-run defaults. It
 * also records the pin and ball start positions and subscribes to the event hub's start and over
 * events. GameStart picks the first player, re-racks the pins and moves the camera to ball
 * selection, while SelectBall and SetGamePlayBall place the ball for a throw. After a throw,
 * GetAvailablePins counts fallen pins and UpdateScore marks strikes and spares, advances frames,
 * rotates players through ChangePlayer and triggers game over, which GameOver turns into a result
 * screen and a score request. Ads, rate prompts and score posting go to the external interface
 * handler, and ball data and coins are saved on quit or pause.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

#region GameManager class
public class GameManager : MonoBehaviour {
	
	#region public members
	
	[SerializeField]
    private GameObject IconCanvasTray;
    private GameObject mCreatedIconCanvasTray = null;

	/// <summary>
	/// Instance of GameManager class
	/// </summary>
	public static GameManager instance = null;

	[HideInInspector]
	public bool isOnLoadFullAdsLoaded = false;


	/// <summary>
	/// All Available BallManagers
	/// </summary>
	public List<BallsManager> balls = new List<BallsManager> ();
	/// <summary>
	/// All Available Trophies
	/// </summary>
	public List<TournamentManager> tournaments = new List<TournamentManager> ();

	/// <summary>
	/// All Available Pins
	/// </summary>
	public List<AvailablePins> AvailablePins {
		get { return availablePins; }
	}

	/// <summary>
	/// The public field and the AvailablePins property return the same list. GetAvailablePins and
	/// DeactivatePinPhysic replace it with a new list, so a reference kept from before either call
	/// goes stale.
	/// </summary>
	public List<AvailablePins> availablePins = new List<AvailablePins> ();

	public int _ballindex =0;

	#region For BallSwipeScene & InfoView

		public GameObject _GoBallSelectionInfo;
		public GameObject _GSwipeInfo;
		public delegate void UpdateScoreInSession();
		public UpdateScoreInSession OnreceiveUpdateScore;

	#endregion For BallSwipeScene & InfoView


		/// <summary>
		/// Empty; all setup happens in Awake, which Unity calls on the component it creates.
		/// </summary>
		public GameManager()
	{
	}


    /// <summary>
    /// Its gameType and gameSubType pick the branches in GameOver, UpdateScore, ChangePlayer and
    /// the ad methods.
    /// </summary>
    GameState gameState = new GameState();

	/// <summary>
	/// Game State Info
	/// </summary>
	public GameState Game {
		get { return gameState; }
	}

	#region Public

	public List<AddPlayer> Players {
		get { return addPlayer; }
	}

	/// <summary>
	/// List Of Players
	/// </summary>
	public List<AddPlayer> addPlayer = new List<AddPlayer> ();

    public AddPlayer TestPlayer=new AddPlayer();

    public AddPlayer CurrentPlayer {
		get { return currentPlayer; }
	}

	/// <summary>
	/// List Of Tips
	/// </summary>
	public List<string> tips = new List<string> ();
	
	/// <summary>
	/// Main Camera Reference
	/// </summary>
	public GameObject mainCamera;

	/// <summary>
	/// Transform Reference for ball swipe rotation Position
	/// </summary>
	public Transform ballSelectionPoint;

	/// <summary>
	/// Transform Reference for ball swipe rotation Position
	/// </summary>
	public Transform ballThrowPoint;

	/// <summary>
	/// Refrence of Single Ball 3D Object
	/// </summary>
	public GameObject gamePlayBall;

	/// <summary>
	/// Array Of all Ball's Gameobject for selection process
	/// </summary>
	public GameObject[] availBalls;

	/// <summary>
	/// Each Pin Refrence of Pin Active & Default Position
	/// </summary>
	public List<PinManager> pinManager;

	/// <summary>
	/// Current Screen Reference
	/// </summary>
	[HideInInspector]
	public string lastScreen = string.Empty;

	public ScreenManager screenManager;
	
	public ScreenManager subScreenManager;

	public ScreenManager subSubScreenManager;

	public GUIBallMovement UIballMovement;

	public LedController displayBoard;

    public GameObject _GoTVOSGamePlay;
    
	public GameObject _DailyBonusHandler;

	[HideInInspector]
	public string isSurfaceReflectionActive;
	
	public MirrorReflection mRef;

	public Material matWithReflection;

	public Material matWithoutReftion;
	
	public string timeOutHeading = string.Empty;

	public string timeOutSubHeading = string.Empty;

	public string sessionForceQuitHeading = string.Empty;

	public string sessionForceQuitSubHeading = string.Empty;
	
	public int maxGameCountForRateApp = 0;

	public int bonusCoinsForRateApp = 0;

	public int gameCount = 0;

	[HideInInspector]
	public eThrowType _ThrowType;

    
    /// <summary>
    /// Assigned in GameStart (first entry of addPlayer) and in ChangePlayer. Until GameStart has
    /// run with at least one player, it stays null.
    /// </summary>
    AddPlayer currentPlayer;
	private int availableCoins;

	/// <summary>
	/// Loaded from "AvailCoins" in Awake and written back by SaveBallDataandcoins. The setter
	/// stores the value without any range check.
	/// </summary>
	public int Coins
    {
		get { return availableCoins; }
		set { availableCoins = value; }
	}
	#endregion Public

	#region Prefs

	public BallSelctionGUIItemManager _CurrentBallSelectionPage;
	
	public ShopGUIItemsManager _shop;

	/// <summary>
	/// Time left(Out time-Current time)
	/// </summary>
	public float _RemainingTimeforBonus=0.0f;

	public float _TimeatBonuspageclosed=0.0f;

	public bool _isClaimed=false;


	#endregion Prefs

	#endregion public members

	#region private members

	/// <summary>
	/// Start spot for every throw, set in Awake to 2 units behind the ball's scene position along
	/// -Z.
	/// </summary>
	private Vector3 ballDefaultPos;

    /// <summary>
    /// Raised by UpdateScore when a frame closes and cleared by the next reset-mode call, which
    /// hands the turn over through ChangePlayer.
    /// </summary>
    private bool bFrameChanged = false;

    Vector3 ballRequiredPos = Vector3.zero;

	public List<int> defaultSelectedBall = new List<int> ();

	#endregion private members

	#region Monobehaviour Methods

	void Awake ()
    {
		// Flushes pending PlayerPrefs writes before the stored values below are read.
		PlayerPrefs.Save();

		int i = 0;

		// An empty result for the stored coin value is treated as a first run: defaults are
		// written and the scene values of trophies and balls are kept.
		if (EventManager.instance.DataStorage ("AvailCoins", string.Empty, true) == string.Empty) {
			Debug.Log("firsttimeloaded");
			EventManager.instance.DataStorage ("isSurfaceReflectionActive", "RefOnOffButtonOn", false);
			EventManager.instance.DataStorage ("AvailCoins", Coins + string.Empty, false);
			EventManager.instance.DataStorage ("isAdsActivated", "1", false);
			
			// Volumes start at half of Unity's 0-to-1 range.
			EventManager.instance.DataStorage ("MusicVolume", 0.5f, false);
			EventManager.instance.DataStorage ("FXVolume", 0.5f, false);
			EventManager.instance.DataStorage ("Recorder", 0, false);
			
			i = 0;
			// Stores one "T" or "F" flag per trophy index, taken from each tournament's isAchived
			// in the scene.
			for (; i < tournaments.Count; i++) {
				if(tournaments[i].isAchived)
				{
					EventManager.instance.DataStorage ("Trophy" + i, "T", false);
				}
				else
				{
					EventManager.instance.DataStorage ("Trophy" + i, "F", false);
				}
			}

            
            
            if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.TSTV 
                || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Premium 
                || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithIAP 
                || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso) {
				// In these build types only the balls that are locked in the scene get a "T" flag;
				// no flag is written for unlocked balls.
				i=0;
				for (; i < balls.Count; i++) {
					if(balls[i].isLocked)
					{
						EventManager.instance.DataStorage ("ballLockflag" + i, "T", false);
					}
				}
			}
			
			// In these build types, every ball is unlocked and stored unlocked on first run.
			if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom 
                || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit 
                || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithOutIAP) {
				i=0;
				for (; i < balls.Count; i++) {
					if(balls[i].isLocked)
					{
						balls[i].isLocked = false;
						EventManager.instance.DataStorage ("ballLockflag" + i, "F", false);
					}
					else
					{
						EventManager.instance.DataStorage ("ballLockflag" + i, "F", false);
					}
				}
			}
			
		} 
        else 
        {
			Debug.Log("update game variables with stored value");
			// int.Parse throws if the stored coin text is not an integer.
			Coins = int.Parse(EventManager.instance.DataStorage ("AvailCoins", string.Empty, true));
			i = 0;
			for (; i < tournaments.Count; i++) {
				
				// Any stored text other than "T" marks the trophy as not achieved; the ball lock
				// loop below follows the same rule.
				if(EventManager.instance.DataStorage ("Trophy" + i,"T", true)=="T")
				{
					tournaments[i].isAchived = true;
				}
				else
				{
					tournaments[i].isAchived = false;
				}

        	}
			i = 0;
			for (; i < balls.Count; i++) {
				
				if(EventManager.instance.DataStorage ("ballLockflag" + i, "T", true)=="T")
				{
					balls[i].isLocked = true;
				}
				else
				{
					balls[i].isLocked = false;
				}				
				
			}
		}
		
		// The setting is read on both branches, so a first run picks up the "RefOnOffButtonOn"
		// value just written.
		isSurfaceReflectionActive = EventManager.instance.DataStorage ("isSurfaceReflectionActive", string.Empty, true);
		
		if (isSurfaceReflectionActive == "RefOnOffButtonOn") {
			
			UpdateReflection (true);
			
		} 
        else 
        {
			UpdateReflection (false);
		}

		// Set only after the stored data has been applied, so other objects that read
		// GameManager.instance see restored coins and locks.
		instance = this;
		
		// GameStart and GameOver run when the event hub raises these events; the pause and resume
		// handlers are added later, in GameStart.
		EventManager.instance.GameStart 	+= GameStart;
		EventManager.instance.GameOver 		+= GameOver;
		
		// The component stays disabled, so its work is driven by these events and by calls from
		// other objects rather than by frame callbacks.
		enabled = false;
		ballRequiredPos = gamePlayBall.transform.position;
		// Example: a ball placed at (0, 0.1, 5) gives a default throw position of (0, 0.1, 3).
		ballDefaultPos = ballRequiredPos - 2f * Vector3.forward ;

		i = 0;
		for (; i < pinManager.Count; i++) {
			// Scene positions are kept as each pin's home; ResetPins and DeactivatePinPhysic place
			// pins from them.
			pinManager[i].defaultPostion = pinManager[i].pin.transform.position;
			pinManager[i].isActive = true;
		}
		
		instance.gamePlayBall.GetComponent<Renderer>().enabled = false;

		for (int j = 0; j <= balls.Count - 1; j++)
		{

			// PlayerPrefs.GetInt returns 0 for a key that was never saved; SaveBallDataandcoins
			// writes these keys.
			balls[j].ballavailability = PlayerPrefs.GetInt("Ballavalabity" + j.ToString());
		}
	}

	void GameStart ()
    {
		EventManager.instance.GamePause 	+= GamePause;
		EventManager.instance.GameResume 	+= GameResume;
		
		gamePlayBall.GetComponent<Renderer>().enabled = false;

        bFrameChanged = false;
        // Outside tournaments the first player's target score is cleared; tournaments keep the
        // target set elsewhere.
        if (gameState.gameSubType != GameSubType.Tournament && Players.Count>0)
        {
            Players[0].targetScore = 0;
        }

        if (addPlayer.Count > 0)
        {
            currentPlayer = addPlayer[0];
        }
        else
        {
            Debug.Log("Players are not added");
        }
		
		// Pins are re-racked before the ball textures and camera are set, so each game starts from
		// a full rack.
		ResetPins ();
		// Reads CurrentPlayer, so it needs the player assigned just above.
		UpdateSelectionBallTextures ();
		
		SetUICamera (CameraMovementType.targetbased, true);
		
	}
	
	void GamePause ()
    {
	
	}

	void GameResume ()
    {
		
	}

	void GameOver ()
    {

		int score = 0;
		
		// Score is the last running total in the list, parsed as an int; it stays 0 when the list
		// is empty.
		if (currentPlayer.finalTotalScoreList.Count > 0) {
			score=int.Parse(currentPlayer.finalTotalScoreList[currentPlayer.finalTotalScoreList.Count - 1]);
		}
			SetUICamera (CameraMovementType.elliptical, true);

		instance.gamePlayBall.GetComponent<Renderer>().enabled = false;

		// Practice and CashPlay load no screen here. The rate-app request is sent for Exhibition,
		// Tournament and OnDevice games only.
		switch (gameState.gameType) {
			case GameType.SinglePlayer:
				
				switch (gameState.gameSubType) {
					case GameSubType.Practice:


                        break;
					case GameSubType.Exhibition:
						
						CheckRateApp ();
					screenManager.LoadScreen("GameOverSinglePlayerScreen");
						break;
					case GameSubType.Tournament:

                        CheckRateApp();
						screenManager.LoadScreen("TrophyScreen");
						break;

				}
				
				break;
				
			case GameType.MultiPlayer:
				
				switch (gameState.gameSubType) {
					case GameSubType.OnDevice:
						
						CheckRateApp ();
					screenManager.LoadScreen("GameOverMultiPlayerScreen");
						break;
					case GameSubType.WiFi:
					screenManager.LoadScreen("GameOverMultiPlayerScreen");
						break;
					case GameSubType.BlueTooth:
					screenManager.LoadScreen("GameOverMultiPlayerScreen");
						break;
					case GameSubType.CashPlay:

						
						break;
				}
				
				break;
		}

        // Sent after the screen switch for every game type and sub-type, including the ones that
        // load no screen.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, score + string.Empty);
    }

	#endregion Monobehaviour Methods
	
	#region private Methods

	void CheckRateApp ()
    {		
		// Sends the rate-application request with an empty payload each time it is called.
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.RateApplication , string.Empty);

	}
	
	#endregion private Methods

	#region Public Methods

	/// <summary>
	/// Resetting of Game to it's default init state
	/// </summary>
	public void ResetData ()
    {

        SoundManager.instance.UIBGMusicSound();

        // Re-initialises every player in the list in place; the list itself and the current player
        // are kept.
        foreach (AddPlayer p in addPlayer)
        {
            p.init();
        }
	}

	/// <summary>
	/// Changes the state of camera movement.
	/// </summary>
	/// <param name="type">Camera movement type.</param>
	/// <param name="isSmoothRequired">If set to <c>true</c> the movement is smooth.</param>
	public void SetUICamera (CameraMovementType type, bool isSmoothRequired)
    {

		// Player input is stopped before any camera move, so swipes can't drive the ball while the
		// view changes.
		gameObject.GetComponent<InputControl> ().StopControl ();
		CameraController camController = mainCamera.GetComponent<CameraController> ();
		
		switch (type) {
			
			case CameraMovementType.elliptical:
				
				// The elliptical move ignores isSmoothRequired; only the target-based move passes
				// it on.
				camController.Init (type);

				break;
				
			case CameraMovementType.targetbased:
				
				// The target pose is taken from ballSelectionPoint. Camera types other than the
				// two handled here get no Init call, but input is still stopped.
				camController.Init (CameraMovementType.targetbased, ballSelectionPoint.position, ballSelectionPoint.rotation, isSmoothRequired);
				
				break;
		}
	}
	
	/// <summary>
	/// A coroutine, so it must be started with StartCoroutine. It replaces mainCamera with the
	/// given camera, then waits 0.1 s before handing that camera's transform to the input
	/// controller.
	/// </summary>
	public IEnumerator ActivateBallSelection (Camera cam)
    {
		mainCamera = cam.gameObject;
		yield return new WaitForSeconds (0.1f);
		gameObject.GetComponent<InputControl> ().ActivateBallSelection (mainCamera.transform);
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="texture">Texture.</param>
	public void SelectBall (Texture texture, int ballIndex)
    {
        // The camera snaps to the throw pose and the ball to its default spot before input control
        // begins.
        mainCamera.transform.position = ballThrowPoint.transform.position;
        mainCamera.transform.rotation = ballThrowPoint.transform.rotation;
        gamePlayBall.transform.position = ballDefaultPos;

        gameObject.GetComponent<InputControl>().StartControl(gamePlayBall, mainCamera.transform);
		
		// A negative index skips the texture, weight and score steps and only places the ball.
		if(ballIndex>=0)
		{
			// Writes to the shared material, which changes every renderer that uses it.
			gamePlayBall.GetComponent<Renderer> ().sharedMaterial.SetTexture ("_MainTex", texture);
			
			// ballIndex is a slot in the player's selection, mapped to the balls list. Example:
			// selectedBallIndexes {4, 1, 7} and ballIndex 1 give the weight of balls[1].
			gamePlayBall.GetComponent<Rigidbody> ().mass = balls [CurrentPlayer.selectedBallIndexes [ballIndex]].weight;
			// This reset-mode call consumes bFrameChanged, so the second reset-mode call inside
			// SetGamePlayBall does not switch players again.
			UpdateScore (CurrentPlayer, true);
		}

		SetGamePlayBall ();

		mainCamera.GetComponent<Camera>().fieldOfView = 30f;

		// Must come after SetGamePlayBall, which hides the renderer.
		gamePlayBall.GetComponent<Renderer> ().enabled = true;
		
	}
	
	/// <summary>
	/// Holds the ball in place for the next throw: it is hidden, frozen as kinematic with no
	/// gravity, and moved back to ballDefaultPos. The score is then refreshed in reset mode and the
	/// board returns to its normal state.
	/// </summary>
	public void SetGamePlayBall ()
    {

		instance.gamePlayBall.GetComponent<Renderer> ().enabled = false;
		gamePlayBall.GetComponent<Rigidbody> ().useGravity = false;
		gamePlayBall.GetComponent<Rigidbody> ().isKinematic = true;
		gamePlayBall.transform.position = ballDefaultPos;

		UpdateScore (CurrentPlayer, true);
		//Initialize Display Board's First Frame.
        if (displayBoard != null)
        {
            displayBoard.Initialize(FrameState.Normal);
        }
        else
        {
            Debug.Log("Assign Display Led Refrence in GameManager");
        }
    }
	
	public void ResetPins ()
    {

		// Each pin is set upright at its recorded home and frozen, with its collider and renderer
		// on, and is marked active.
		for (int i = 0; i < pinManager.Count; i++) {

			pinManager [i].isActive = true;

			pinManager [i].pin.transform.position = pinManager [i].defaultPostion;
			pinManager [i].pin.transform.rotation = Quaternion.identity;
			pinManager [i].pin.GetComponent<Rigidbody>().isKinematic = true;
			pinManager [i].pin.GetComponent<Rigidbody> ().useGravity = false;
			pinManager [i].pin.GetComponent<Collider>().enabled = true;
			pinManager [i].pin.GetComponent<Renderer>().enabled = true;
			
		}
	}
	
	public void FreezeAvailablePins ()
    {
		// Only entries marked active, meaning pins judged standing by GetAvailablePins or lifted
		// by DeactivatePinPhysic, are set upright and frozen. Their colliders are turned off.
		// Fallen entries are left as they are.
		foreach (AvailablePins pin in AvailablePins)
        {

			if (pin.isActive) {
				
				pin.availPin.rotation = Quaternion.identity;
				pin.availPin.GetComponent<Rigidbody>().isKinematic = true;
				pin.availPin.GetComponent<Rigidbody>().useGravity = false;
				pin.availPin.GetComponent<Collider>().enabled = false;
				
			}
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <returns>The available pins.</returns>
	public int GetAvailablePins ()
    {
		
		// The list is rebuilt on every call, with one entry per pin, in pinManager order.
		availablePins = new List<AvailablePins> ();
		
		int noPinCount = 0;
		
		for (int i = 0; i < pinManager.Count; i++) {
			
			// A pin counts as standing only when its height is in (0.09, 0.11] and its up axis is
			// within 35 degrees of world up. For example, y 0.10 with a 20 degree tilt stands,
			// while the same height at 40 degrees, or y 0.12, counts as down.
			if (pinManager[i].pin.transform.position.y > 0.09f ) {
				
				if ( pinManager[i].pin.transform.position.y <= 0.11f) {
					
					if ( Vector3.Angle(pinManager[i].pin.transform.up, Vector3.up)<=35f) {
						
						pinManager[i].isActive = true;
						AvailablePins pin = new AvailablePins();

						pin.availPin = pinManager[i].pin.transform;
						pin.isActive = true;
						pin.defaultPos = pinManager[i].defaultPostion;

						availablePins.Add (pin);
					}
					
					else {
						
                        // A pin that is down has its isActive flag flipped rather than cleared, so
                        // a pin already marked fallen by an earlier call becomes active again.
                        // Down entries get no defaultPos.
                        if (pinManager[i].isActive)
                            pinManager[i].isActive = false;
                        else
                            pinManager[i].isActive = true;

                        AvailablePins pin = new AvailablePins();
						pin.availPin = pinManager[i].pin.transform;
						pin.isActive = false;
						availablePins.Add (pin);
					}
					
				}
                else
                {
                    if (pinManager[i].isActive)
                        pinManager[i].isActive = false;
                    else
                        pinManager[i].isActive = true;


                    AvailablePins pin = new AvailablePins();
					pin.availPin = pinManager[i].pin.transform;
					pin.isActive = false;
					availablePins.Add (pin);
				}
				
			}
            else
            {
                if (pinManager[i].isActive)
                    pinManager[i].isActive = false;
                else
                    pinManager[i].isActive = true;


                AvailablePins pin = new AvailablePins();
				pin.availPin = pinManager[i].pin.transform;
				pin.isActive = false;
				availablePins.Add (pin);
			}
			
			// Active pins are counted after the flip, which makes the result the number of pins
			// that went down since the previous call.
			if (pinManager[i].isActive)
				noPinCount++;
		}
		
		// Worked example: with all 10 active, 3 pins fall, giving 7 active and a result of 3. On
		// the next call, 2 more fall. The 5 standing stay active, the 2 new ones flip to inactive
		// and the 3 old ones flip back to active, so 8 are counted and the result is 2. The 10 is
		// fixed whatever the size of pinManager.
		noPinCount = 10 - noPinCount;
		
		return noPinCount;
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="player">Player.</param>
	public bool UpdateScore (AddPlayer player, bool isResetRequired)
    {
		
		// Called in two modes. With isResetRequired false it records the shot just taken: display
		// marks, frame state and the frame advance. With true it mostly re-racks pins, switches
		// the player and checks for game over. Once a frame closes, shotNumber is 0 and matches no
		// case, so only the steps after the switch run.
		bool IsStrikeSpareBallThrow = false;
					
		switch (player.shotNumber)
        {
			case 1:
				
				
				
			// The frame's sum after the first ball can only reach 10 with a strike.
			if (player.frames[player.frame - 1].sum () == 10)
            {
					if (!isResetRequired)
                    {
						
						player.frames[player.frame - 1].state = FrameState.Strike;
					
						if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
						{
							IsStrikeSpareBallThrow = true;
							
							_ThrowType = eThrowType.Strike;
							
							//Update Display Board.
							
							if (displayBoard != null)
							{
								displayBoard.Initialize(FrameState.Strike);
							}
							else
							{
								Debug.Log("Assign Display Led Refrence in GameManager");
							}
						}
						
						// Before the last frame a strike fills both display boxes ("X" and a
						// blank) and closes the frame. In the last frame only "X" is added,
						// because bonus balls follow.
						if(player.frame != player.maxFrames)
						{
							player.frames[player.frame - 1].shotScoreToDisplay.Add("X");
							player.frames[player.frame - 1].shotScoreToDisplay.Add("");
							player.shotNumber = 0;
							player.frame++;
                            bFrameChanged = true;
						}
						else
						{
							player.frames[player.frame - 1].shotScoreToDisplay.Add("X");
						}
						
						
					}

				} else
                {
					
					if (!isResetRequired)
                    {
						
						player.frames[player.frame - 1].shotScoreToDisplay.Add(player.frames[player.frame - 1].shotScore[0]+"");
						
					}
					
				}
				break;
			
			
			case 2:
			// The last frame has its own rules: an open frame closes here, while a spare or a
			// double strike keeps it open for a third ball.
			if (player.frame == player.maxFrames)
            {
					
				int sum=player.frames[player.frame - 1].sum();
				if (sum < 10)
                {
						
						if (!isResetRequired)
                        {
						player.frames[player.frame - 1].shotScoreToDisplay.Add (player.frames[player.frame - 1].shotScore [1] + "");
						player.frames[player.frame - 1].state = FrameState.Normal;
						player.shotNumber = 0;
						player.frame++;
                            bFrameChanged = true;
					} 
					
					else
					{
						ResetPins();
					}

				} else if (sum == 10 && player.frames[player.frame - 1].shotScore[player.shotNumber-1]!=0)
                {
					
					if (!isResetRequired)
                    {
					
						player.frames[player.frame - 1].shotScoreToDisplay.Add("/");
						player.frames[player.frame - 1].state = FrameState.Spare;
						
						if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
						{
							IsStrikeSpareBallThrow = true;
							
							_ThrowType = eThrowType.Spare;
							
							//Update Display Board.
							
							if (displayBoard != null)
							{
								displayBoard.Initialize(FrameState.Spare);
							}
							else
							{
								Debug.Log("Assign Display Led Refrence in GameManager");
							}
						}

				} else
					{
						ResetPins();
					}

				} else if (sum == 20)
                {
					
					if (!isResetRequired)
                    {
						player.frames[player.frame - 1].shotScoreToDisplay.Add("X");
						
						if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
						{
							IsStrikeSpareBallThrow = true;
							
							_ThrowType = eThrowType.Strike;
							
							//Update Display Board.
							
							if (displayBoard != null)
							{
								displayBoard.Initialize(FrameState.Strike);
							}
							else
							{
								Debug.Log("Assign Display Led Refrence in GameManager");
							}
						}

					
				} else
					{
						ResetPins();
					}
					
					
				} else if (!isResetRequired)
                {
					player.frames[player.frame - 1].shotScoreToDisplay.Add (player.frames[player.frame - 1].shotScore [1] + "");
				}
				
			} 
            else
            {
			
				// Frames before the last always close after the second ball. Unlike the other
				// cases, this frame advance also runs in reset mode.
				if (!isResetRequired)
                {
					
					if (player.frames[player.frame - 1].sum () == 10)

                    {
						
						player.frames[player.frame - 1].state = FrameState.Spare;
						
						if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
						{
							IsStrikeSpareBallThrow = true;
							
							_ThrowType = eThrowType.Spare;
							
							//Update Display Board.
							
							if (displayBoard != null)
							{
								displayBoard.Initialize(FrameState.Spare);
							}
							else
							{
								Debug.Log("Assign Display Led Refrence in GameManager");
							}
						}

					player.frames[player.frame - 1].shotScoreToDisplay.Add ("/");
				}
                    else
                    {
						player.frames[player.frame - 1].state = FrameState.Normal;
						player.frames[player.frame - 1].shotScoreToDisplay.Add (player.frames[player.frame - 1].shotScore [1] + "");
					}
				}
				
				player.shotNumber = 0;
				player.frame++;
                bFrameChanged = true;
			}
			
			break;
			
		case 3:
			// Third ball of the last frame, so maxFrames - 1 indexes the same frame as frame - 1.
			// After a first-ball strike, balls two and three are scored together. For example, 10,
			// 6, 4 shows "/", while 10, 10, 0 shows "0" but still takes the spare path.
			if (player.frames[player.maxFrames - 1].shotScore[0] == 10) {
				
				if (player.frames[player.maxFrames - 1].shotScore[1] +  player.frames[player.maxFrames - 1].shotScore[2]==10)
                {
					if (!isResetRequired) {
						if(player.frames[player.maxFrames - 1].shotScore[2]==0)
						{
							player.frames[player.frame - 1].shotScoreToDisplay.Add ("0");
						}
						else
						{
							player.frames[player.frame - 1].shotScoreToDisplay.Add ("/");
						}
						if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
						{
							IsStrikeSpareBallThrow = true;
							
							_ThrowType = eThrowType.Spare;
							
							//Update Display Board.
							
							if (displayBoard != null)
							{
								displayBoard.Initialize(FrameState.Spare);
							}
							else
							{
								Debug.Log("Assign Display Led Refrence in GameManager");
							}
						}

					} else
					{
						ResetPins();
					}
				} else if (player.frames[player.maxFrames - 1].shotScore[2] == 10) {
					
					if (!isResetRequired) {
				
						player.frames[player.frame - 1].shotScoreToDisplay.Add ("X");
						
						if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
						{
							IsStrikeSpareBallThrow = true;
							
							_ThrowType = eThrowType.Strike;
							
							//Update Display Board.
							
							if (displayBoard != null)
							{
								displayBoard.Initialize(FrameState.Strike);
							}
							else
							{
								Debug.Log("Assign Display Led Refrence in GameManager");
							}
						}

				} else
					{
						ResetPins();
					}
					
					
				} else {
					if (!isResetRequired) {
					
						player.frames[player.frame - 1].shotScoreToDisplay.Add (player.frames[player.frame - 1].shotScore [2] + "");
					} else
					{
						ResetPins();
					}
				}
				
			} else if (player.frames[player.maxFrames - 1].shotScore[2] == 10) {
				
				if (!isResetRequired) {
				
					player.frames[player.frame - 1].shotScoreToDisplay.Add ("X");
					
					if(instance.Game.gameSubType != GameSubType.BlueTooth && instance.Game.gameSubType != GameSubType.WiFi)
					{
						IsStrikeSpareBallThrow = true;
						
						_ThrowType = eThrowType.Strike;
						
						//Update Display Board.
						
						if (displayBoard != null)
						{
							displayBoard.Initialize(FrameState.Strike);
						}
						else
						{
							Debug.Log("Assign Display Led Refrence in GameManager");
						}
					}
					
				} else
				{
					ResetPins();
				}
				
				
			} else {
				if (!isResetRequired) {
					player.frames[player.frame - 1].shotScoreToDisplay.Add (player.frames[player.frame - 1].shotScore [2] + "");
				} else
				{
					ResetPins();
				}
			}
			
			// Recording the third ball always ends the game for this player: frame becomes
			// maxFrames + 1.
			if(!isResetRequired)
			{
				player.shotNumber = 0;
				player.frame++;
                bFrameChanged = true;
			}
			
			break;
			
		} //end switch
		
		// Totals are recomputed on every call, in both modes.
		player.UpdateScore ();

		if (isResetRequired && bFrameChanged)
        {
            bFrameChanged = false;
			ChangePlayer ();
		}

		if (gameState.gameSubType == GameSubType.BlueTooth || gameState.gameSubType == GameSubType.WiFi)
        {

			// In network games the second player's updates return early, so only the first
			// player's frames can trigger game over.
			if(player.Equals(Players[1]))
			{
				return IsStrikeSpareBallThrow;
			}

			if (player.frame == (player.maxFrames + 1) && isResetRequired)
            {
				EventManager.instance.GameOverTrigger ();
			}

		} 
        else
        {
          
            // Checks currentPlayer, which ChangePlayer may just have moved on. With 2 OnDevice
            // players and 10 frames, the first player reaching frame 11 hands the turn to the
            // second, who is still on frame 10. Game over only fires after the second player
            // finishes and the turn wraps back to the first.
            if (currentPlayer.frame == currentPlayer.maxFrames + 1 && isResetRequired)
            {
                EventManager.instance.GameOverTrigger();
                //Update Display Board.
                if (displayBoard != null)
                {
                    displayBoard.Initialize(FrameState.Normal);
                }
                else
                {
                    Debug.Log("Assign Display Led Refrence in GameManager");
                }
            }
		}

		return IsStrikeSpareBallThrow;
	}

	void ChangePlayer ()
    {
		// Practice restarts the single player once frame 1 closes. OnDevice passes the turn to the
		// next player in addPlayer. Other sub-types keep the same player.
		switch (gameState.gameSubType) {

			case GameSubType.Practice:

				if (currentPlayer.frame == 2) {
					currentPlayer.init ();
				} 
				break;

			case GameSubType.OnDevice:

				int playerToBeChanged=0;
                for(playerToBeChanged=0;playerToBeChanged < addPlayer.Count;playerToBeChanged++)
				{
					if(currentPlayer.Equals(addPlayer[playerToBeChanged]))
					{
						playerToBeChanged++;
						// Wraps around: with 3 players, the turn moves from index 2 to index 0.
						// currentPlayer is expected to be an entry of addPlayer.
						playerToBeChanged = playerToBeChanged >= addPlayer.Count ? 0 : playerToBeChanged;
						break;
					}
				}
				currentPlayer = addPlayer[playerToBeChanged];

				break;
		}

		// The selection balls are re-textured for whoever now holds the turn.
		instance.UpdateSelectionBallTextures ();

	}
	
	/// <summary>
	/// Hands every pin to the physics engine: not kinematic, with gravity, and visible with its
	/// collider on. ActivatePinPhysic below sets the same four values.
	/// </summary>
	public void ActivatePins ()
    {
		
		for (int i = 0; i < pinManager.Count; i++) {
			
			pinManager[i].pin.GetComponent<Rigidbody>().isKinematic = false;
			pinManager[i].pin.GetComponent<Rigidbody> ().useGravity = true;
			pinManager[i].pin.GetComponent<Renderer>().enabled = true;
			pinManager[i].pin.GetComponent<Collider>().enabled = true;
			
		}
		
	}
	
	public void ActivatePinPhysic ()
    {
		
		for (int i = 0; i < pinManager.Count; i++) {
			
			
			pinManager[i].pin.GetComponent<Rigidbody>().isKinematic = false;
			pinManager[i].pin.GetComponent<Rigidbody>().useGravity = true;
			pinManager[i].pin.GetComponent<Collider>().enabled = true;
			pinManager[i].pin.GetComponent<Renderer>().enabled = true;
			
		}
		
	}
	
	/// <summary>
	/// Lifts every pin to y = 0.8 above its home and holds it upright and frozen. It marks all pins
	/// active and rebuilds availablePins with every entry active, without defaultPos. Colliders are
	/// left as they are.
	/// </summary>
	public void DeactivatePinPhysic ()
    {
		
		availablePins = new List<AvailablePins> ();
		
		for (int i = 0; i < pinManager.Count; i++)
        {
			
			Vector3 pos = pinManager[i].defaultPostion;
			pos.y = 0.8f;
			
			pinManager[i].pin.transform.position = pos;
			pinManager[i].pin.transform.rotation = Quaternion.identity;
			pinManager[i].pin.GetComponent<Rigidbody>().isKinematic = true;
			pinManager[i].pin.GetComponent<Rigidbody>().useGravity = false;
			pinManager[i].pin.GetComponent<Renderer>().enabled = true;
			
			pinManager[i].isActive = true;
			AvailablePins pin = new AvailablePins();
			pin.availPin = pinManager[i].pin.transform;
			pin.isActive = true;
			
			availablePins.Add (pin);
			
			
			
		}
		
	}
	
	public void UpdateSelectionBallTextures ()
    {

		// Slot i shows the ball at the player's i-th selected index, so selectedBallIndexes needs
		// at least availBalls.Length entries.
		for (int i = 0; i < availBalls.Length; i++) {

			availBalls [i].GetComponent<Renderer>().sharedMaterial.mainTexture = balls[CurrentPlayer.selectedBallIndexes[i]].ball3DTexture;
			
		}
		
	}

	public void StartCashPlay ()
    {
		
		// Requests full-screen ad 3 and hides the banner, because isShow is false.
		OnFullAds (3);
		OnBannerAds (true , false);
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="Result">Result.</param>
	public void ConnectionResponse (string Result)
    {

		// Input is re-enabled before the result is checked, so any reply unblocks the screen.
		instance.screenManager.EnableInput();

		// "true" replaces the players with two freshly initialised ones and opens ball selection.
		// "false" only re-enables input, and any other text is logged. A null Result throws at
		// Equals.
		if (Result.Equals("true"))
        {
			
			instance.Players.Clear ();
			
			AddPlayer newPlayer = new AddPlayer ();
			newPlayer.init ();
			instance.Players.Add (newPlayer);
			
			AddPlayer newPlayer1 = new AddPlayer ();
			newPlayer1.init ();
			instance.Players.Add (newPlayer1); 
			
			instance.screenManager.LoadScreen("BallSelection");
			
		} 
        else if (!Result.Equals("false"))
        {
			Debug.Log ("muliplayer Start: proper confirmation not receieved");
		}
	}
	
	public void ResetCollisionArray ()
    {

		// Clears every pin's collision flag; nothing else about the pins changes.
		foreach (PinManager pi in pinManager)
        {
			pi.isCollisionHappened=false;
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	public void UpdateReflection(bool status)
	{
		// The reflection component and the floor material are switched together, so the reflective
		// material is only shown while the component is enabled.
		mRef.enabled = status;
		
		if (status) 
        {

			mRef.GetComponent<Renderer>().material = matWithReflection;
			
		} 
        else
        {

			mRef.GetComponent<Renderer>().material = matWithoutReftion;
		}
	}
	
	
	#region Ads

	/// <summary>
	/// On Full Ads => Inetrstatial
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void OnFullAds(int id)
	{
		// Network sub-types never request full-screen ads; every other sub-type waits 0.1 s first
		// through the coroutine below.
		switch(gameState.gameSubType)
		{
            case GameSubType.BlueTooth:
			case GameSubType.WiFi:
			   
			break;
			
			default:
            StartCoroutine(FullAdsDelay(id));
            break;			
		}
	}

    IEnumerator FullAdsDelay(int id)
    {
        yield return new WaitForSeconds(0.1f);

        // The ad id is sent as its decimal text, e.g. 3 becomes "3".
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads, id + string.Empty);

    }

    /// <summary>
    /// on On Banner Ads
    /// </summary>
    /// <param name="isTop">If set to <c>true</c> is top.</param>
    /// <param name="isShow">If set to <c>true</c> is show.</param>
    public void OnBannerAds (bool isTop =true, bool isShow = true)
	{
		// Hiding wins over position: isShow false or a CashPlay game always sends the hide
		// request. With the default arguments the banner is shown at the top.
		if (!isShow || gameState.gameSubType == GameSubType.CashPlay ) {

				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);

				

		} else {
			
			if (isTop) {
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads);
				
			} else {
				
				ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads);
			}
		}
		
	}
	#endregion Ads
	
	#endregion Public Methods

    public void BallSelectionInfo()
    {
   
        // Each call creates a new copy of the prefab; none are destroyed here.
        Instantiate(_GoBallSelectionInfo);
    }
    public void BallSpinInfo()
    {

        Instantiate(_GSwipeInfo);

    }


	void OnApplicationQuit()
	{
		// Saving on both quit and pause keeps coins, locks and ball availability in storage when
		// the app is suspended.
		SaveBallDataandcoins ();
	}

	void OnApplicationPause()
	{
		SaveBallDataandcoins ();		
	}
	public void SaveBallDataandcoins ()
	{
		// Keys match the reads in Awake: "Ballavalabity" plus the index in PlayerPrefs, and
		// "ballLockflag" plus the index as "T" or "F" through the event hub.
		for (int j = 0; j <= balls.Count - 1; j++)
		{
			
			PlayerPrefs.SetInt("Ballavalabity" + j.ToString(), balls[j].ballavailability);
			
			if(!balls[j].isLocked)
			{
				EventManager.instance.DataStorage ("ballLockflag" +j.ToString() , "F", false);
			}
			else
			{
				EventManager.instance.DataStorage ("ballLockflag" + j.ToString() , "T", false);
			}
			
		}
		// Reads coins through instance, which Awake sets.
		EventManager.instance.DataStorage ("AvailCoins", instance.Coins + string.Empty, false);
		
	}

}

#endregion GameManager classs

/// <summary>
/// Camera tag et transform.
/// </summary>
[System.Serializable]
public class CameraTagetTransform{
	
	/// <summary>
	/// Serializable pair of vectors for a camera pose, with the rotation kept as a Vector3 rather
	/// than a Quaternion.
	/// </summary>
	public Vector3 position;
    public Vector3 rotation;
}
