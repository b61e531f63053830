/*
 * Runs the ball selection screen, where the player picks exactly three balls from up to twelve
 * buttons and types a name before play. Awake and Start build the screen from
 * GameManager.instance.balls: lock icons, remaining-use counts for balls 4 to 12, and texture
 * swaps. Taps arrive through OnSelectedEvent, which sends ball taps to Selectedball and hands the
 * name and picks to GameManager.instance.Players when Play is tapped. Selectedball keeps
 * selectedBalls and selectedBallIndexes in step, adjusts trial counts, and grays out the other
 * balls once three are held, while a tap on a locked ball opens an unlock popup instead. Video
 * rewards and unlocks come back through VideoAdsCallBack and UpdateTextandTexture, and in
 * multiplayer across devices a ten-second countdown ends the screen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BallSelctionGUIItemManager handels the ball selection.
/// if ball is locked,alert message is displayed.
/// if ball is unlocked,the ball will be highlighted.
/// </summary>
public class BallSelctionGUIItemManager : GUIItemsManager
{
	/// <summary>
	/// Chooses the empty-name placeholder and how Play behaves on a two-player-on-device game: the
	/// SinglePlayer screen stores player one and opens the second selection screen, and the
	/// Multiplayer screen stores player two and starts.
	/// </summary>
	public enum SelectionType
	{
		Normal,
		SinglePlayer,
		Multiplayer
	}
	public SelectionType selectionType = SelectionType.Normal;	
	//Declaring Variables
	public GUIItemButton[] Balls;
	public GUIItemImage timerImage;
	public GUIText timerText;
	public GUIItemButton playButton;
	public GUIText selectthreeBallsText;
	public GUIItemImage selectthreeBallsImage;
	/// <summary>
	/// Lock icons use the same index as Balls, and an active lock is the test Selectedball uses to
	/// refuse a pick; UpdateLockStatus walks one entry per ball in GameManager.instance.balls, so
	/// both arrays need at least that many.
	/// </summary>
	public GUIItemImage[] locks;
	/// <summary>
	/// _Remainingballinfo, _VideoAdsButton and _BallLeftInfoBG start at ball 4: entry i belongs to
	/// ball index i+3, so a 1-based ball number n uses entry n-4.
	/// </summary>
	public GUIText[] _Remainingballinfo;
	public GameObject[] _VideoAdsButton;
	public GUITexture[] _BallLeftInfoBG;
	public GUIStyle style;

	/// <summary>
	/// Set in Awake, so it points at the most recently woken screen.
	/// </summary>
	public static BallSelctionGUIItemManager _Instance;

	//Seleted Balls for Game
	public List<GUIItemButton> selectedBalls = new List<GUIItemButton>();

	/// <summary>
	/// Kept in step with selectedBalls; Play stores this same list object in the player record,
	/// since List is a reference type.
	/// </summary>
	public List<int> selectedBallIndexes = new List<int>();
	/// <summary>
	/// Start replaces this default according to the selection type and trims it to nine characters.
	/// </summary>
	string name = "P1";
	/// <summary>
	/// Seconds left in the networked countdown; it starts at ten and only Update decrements it.
	/// </summary>
	float counter = 10f;
	//Variables for GUI position and size
	float width,height;
	/// <summary>
	/// 1-based ball number read by VideoAdsCallBack: it is reduced by one for balls and locks and
	/// passed unchanged to AddTrialCount.
	/// </summary>
	int miVideonumber;
	
	/// <summary>
	/// Position of the text field in a 426 by 320 reference layout, and the per-axis scale from
	/// that layout to the screen.
	/// </summary>
	Vector2 startPos,factor;

	/// <summary>
	/// Set once the timeout quit request is sent, after which Update does nothing more.
	/// </summary>
	bool isQuitHappened = false;

	/// <summary>
	/// When true, OnGUI draws the name as a fixed label instead of the editable field.
	/// </summary>
	public bool isPaused = false;
	/// <summary>
	/// Items passed to Selectedball for the video-ad buttons, looked up by ball index 3 to 11, so
	/// the array needs at least twelve entries.
	/// </summary>
	public GUIItem[] videoballs;
	public GameObject _ballinfobar;
	/// <summary>
	/// Live instance of _ballinfobar: GenerateBallinfobar creates it and OnDestroy removes it.
	/// </summary>
	private GameObject _refballinfobar;
	private Color tempColor;
	/// <summary>
	/// Keeps the warning popup to a single opening per countdown.
	/// </summary>
	private bool isWarningmsgDisplayed = false;
	// Use this for initialization
	void Awake()
	{
		// Awake runs before Start, so the trial counts and lock icons for balls 4 to 12 are set
		// first; UpdateLockStatus in Start then resets every lock from the ball data.
		_Instance = this;
		GameManager.instance.OnBannerAds (true, true);
		SetTrialCountBgAndText ();
	}
	void Start () 
	{
		Init();	
		// Lock icons must be settled before UpdateNotAvailableBalls, which skips locked balls.
		// With nothing selected yet, that call swaps the selected and locked textures of every
		// unlocked ball.
		UpdateLockStatus();
		UpdateNotAvailableBalls();
		width = Screen.width;
		height = Screen.height;
		// Example: on an 852 by 640 screen both factors are 2, so the field sits at 352,90 and is
		// 200 by 40, and the font size is 30.
		factor.x = width/426f;
		factor.y = height/320f;
		
		playButton.gameObject.SetActive(false);
		selectthreeBallsText.gameObject.SetActive(true);
		selectthreeBallsImage.gameObject.SetActive(true);
		
		if(timerImage != null)
		{
			timerImage.gameObject.SetActive(false);
			timerText.gameObject.SetActive(false);
		}
		startPos.x = 176f;
		startPos.y = 45f;
		style.fontSize = (int)(15f*factor.y);
		switch(selectionType)
		{
		case SelectionType.Normal:
			if(PlayerPrefs.HasKey("PlayerNameNormal") == true)
			{
				name = PlayerPrefs.GetString("PlayerNameNormal");
			}
			else
			{
				name = SystemInfo.deviceName;
			}
			break;
		case SelectionType.SinglePlayer:
			name = "P1";
			break;
		case SelectionType.Multiplayer:
			name = "P2";
			break;
		}
		
		// Names of nine or more characters are cut to nine, the same limit the text area in OnGUI
		// uses; a name of exactly nine characters stays the same.
		if(name.Length >= 9)
		{
			name = name.Substring(0,9);
		}
		
		// The timer shows only for multiplayer games that are not on one device, which is the same
		// test Update uses to run the countdown.
		if(GameManager.instance.Game.gameType == GameType.MultiPlayer && GameManager.instance.Game.gameSubType != GameSubType.OnDevice)
		{
			timerImage.gameObject.SetActive(true);
			timerText.gameObject.SetActive(true);
		}

		switch (GameManager.instance.Game.gameSubType) {
		case GameSubType.Practice:
			//Send Practice Mode Screen for Google Analytics
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Practice");
			break;
		case GameSubType.Exhibition:
			//Send Exhibition Mode Screen for Google Analytics
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Exhibition");
			break;
		case GameSubType.Tournament:
			//Send Tournamanet Mode Screen for Google Analytics
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Tournament");
			break;
		case GameSubType.WiFi:
			// WiFi games hide every remaining-use label, video button and background, overriding
			// what Awake set.
			OnWifi ();
			//Send Wifi Mode Screen for Google Analytics
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"WiFi");
			break;
		case GameSubType.OnDevice:
			//Send 2 Players Mode Screen for Google Analytics
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"2players");
			break;
		case GameSubType.BlueTooth:
			//Send Blue Tooth Mode Screen for Google Analytics
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Bluetooth");
			break;
		}
		
		//Send Ball Selection Screen for Google Analytics
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"BallSelection");	

		//Hide the banner if any present
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
		// Tries to create the info bar after two seconds and then every six; CancelInvoke in
		// OnDestroy stops it.
		InvokeRepeating ("GenerateBallinfobar", 2, 6f);
	}
	// Update is called once per frame
	void Update () 
	{
		//Update Button Input 
		if(isQuitHappened == false && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			checkUserButtonInput();

			if(GameManager.instance.Game.gameType == GameType.MultiPlayer && GameManager.instance.Game.gameSubType != GameSubType.OnDevice)
			{
				// Example: the counter starts at 10. Once it drops below 6, about four seconds in,
				// the warning opens once. When its floor reaches 0, in the last second, the
				// timeout branch runs.
				counter -= Time.deltaTime;
				timerText.GetComponent<GUIText>().text = Mathf.FloorToInt(counter)+ string.Empty;
				if(isWarningmsgDisplayed == false && counter<6)
				{
					isWarningmsgDisplayed = true;
					GameManager.instance.subScreenManager.LoadScreen("WarningPopUpScreen");
				}
				if(Mathf.FloorToInt(counter) == 0)
				{
					// Other sub-types send the quit request and set isQuitHappened. Cash play
					// instead disables this component, which stops Update and OnGUI, and moves the
					// UI camera.
					if(GameManager.instance.Game.gameSubType != GameSubType.CashPlay)
					{
							isQuitHappened = true;
							string data = GameManager.instance.timeOutHeading+"_"+GameManager.instance.timeOutSubHeading;
							MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession,data);
					}
					else
					{
						this.enabled = false;
						GameManager.instance.SetUICamera(CameraMovementType.elliptical,true);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads);
					}
						
				}
			}
		}

	}
	
	void OnGUI()
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled && isPaused == false)
		{
			// GUI.TextArea returns the edited text on each pass, and the 9 caps its length.
			name = GUI.TextArea(new Rect(startPos.x * factor.x, startPos.y * factor.y, 100f * factor.x, 20f * factor.y), name,9, style);
			// An empty field gets a faded placeholder drawn over it at 40 percent alpha, showing
			// P1 or P2 according to the selection type.
			if(name == string.Empty)
			{
				tempColor = GUI.color;
				tempColor.a = 0.4f;
				GUI.color = tempColor;
				switch(selectionType)
				{
				case SelectionType.Normal:
					GUI.Label(new Rect(startPos.x * factor.x, startPos.y * factor.y, 100f * factor.x, 20f * factor.y), "P1", style);
					break;
				case SelectionType.SinglePlayer:
					GUI.Label(new Rect(startPos.x * factor.x, startPos.y * factor.y, 100f * factor.x, 20f * factor.y), "P1", style);
					break;
				case SelectionType.Multiplayer:
					GUI.Label(new Rect(startPos.x * factor.x, startPos.y * factor.y, 100f * factor.x, 20f * factor.y), "P2", style);
					break;
				}
			}
		}
		else if(meState == eGUI_ITEMS_MANAGER_STATE.Exiting || isPaused == true)
		{
			// While the screen is exiting or paused, the name is drawn read-only so it stays
			// visible without taking input.
			GUI.Label(new Rect(startPos.x * factor.x, startPos.y * factor.y, 100f * factor.x, 20f * factor.y), name, style);
		}
	}

	//On GUI Item is selected,a new index is selected
	public override void OnSelectedEvent(GUIItem item)
	{
		// Taps are ignored until the manager has settled.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {

			//PlayButton is tapped
			if (item.name == "PlayButton") {
				
				//No of Balls are Selected is less than 3 then return
				if (selectedBalls.Count != 3) {
					return;
				}
				
				//Show the banner Ads on Top
				
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads);
				//Send Analytics that game play started successfully 
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_GamePlay_Success");
				
				SoundManager.instance.ClickSound();
				// The game type decides where the name and picks go: single player and cash play
				// store player one and start, two players on one device split by selectionType,
				// and WiFi and Bluetooth also send the local name to the other player.
				switch (GameManager.instance.Game.gameType) {
				
				//Selected Ball informations are save and load Tap To Skip
				case GameType.SinglePlayer:
					if (name == string.Empty) {
						name = "P1";
					}
					
					GameManager.instance.Players[0].playerName = name;
					GameManager.instance.Players[0].selectedBallIndexes = selectedBallIndexes;
					_screenManager.LoadScreen("TapToSkipScreen");
					SoundManager.instance.GamePlayBGMusicSound();
					break;
				
				case GameType.MultiPlayer:
					
					switch (GameManager.instance.Game.gameSubType) {
					
					//Selected Ball informations are save and load Tap To Skip
						
					case GameSubType.CashPlay:
						if (name == string.Empty) {
							name = "P1";
						}
						
						GameManager.instance.Players[0].playerName = name;
						GameManager.instance.Players[0].selectedBallIndexes = selectedBallIndexes;
						_screenManager.LoadScreen("TapToSkipScreen");
						SoundManager.instance.GamePlayBGMusicSound();
						break;

						//Load 2 Player Game Mode
					case GameSubType.OnDevice:
						switch (selectionType) {
						case SelectionType.SinglePlayer:
							if (name == string.Empty) {
								name = "P1";
							}

							GameManager.instance.Players[0].playerName = name;
							GameManager.instance.Players[0].selectedBallIndexes = selectedBallIndexes;
							_screenManager.LoadScreen("BallSelectionMultiPlayer");
							break;
						case SelectionType.Multiplayer:
							if (name == string.Empty) {
								name = "P2";
							}

							GameManager.instance.Players[1].playerName = name;
							GameManager.instance.Players[1].selectedBallIndexes = selectedBallIndexes;
							_screenManager.LoadScreen("TapToSkipScreen");
							SoundManager.instance.GamePlayBGMusicSound();
							break;
						}
						
						break;

						//Send Local Player Name to the other player and load Tap to skip
					case GameSubType.WiFi:	
						if (name == string.Empty) {
							name = "P1";
						}
						// The remote player's name falls back to P2 only when none has been set
						// yet.
						if (GameManager.instance.Players[1].playerName == string.Empty) {
							GameManager.instance.Players[1].playerName = "P2";
						}
						
						GameManager.instance.Players[0].playerName = name;
						GameManager.instance.Players[0].selectedBallIndexes = selectedBallIndexes;
						_screenManager.LoadScreen("TapToSkipScreen");
						SoundManager.instance.GamePlayBGMusicSound();
						MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.SendCurrentPlayerName, name);
						break;

						//Send Local Player Name to the other player and load Tap to skip
					case GameSubType.BlueTooth:
						if (name == string.Empty) {
							name = "P1";
						}

						if (GameManager.instance.Players[1].playerName == string.Empty) {
							GameManager.instance.Players[1].playerName = "P2";
						}

						GameManager.instance.Players[0].playerName = name;
						GameManager.instance.Players[0].selectedBallIndexes = selectedBallIndexes;
						_screenManager.LoadScreen("TapToSkipScreen");
						SoundManager.instance.GamePlayBGMusicSound();
						MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.SendCurrentPlayerName, name);
						break;
					}
					break;
				}
				
				//Ball are Selected
			} else if (item.name == "BallCover 1") {
				Selectedball (0, item);
			} else if (item.name == "BallCover 2") {
				Selectedball (1, item);
			} else if (item.name == "BallCover 3") {
				Selectedball (2, item);
			} else if (item.name == "BallCover 4") {
				Selectedball (3, item);
			} else if (item.name == "BallCover 5") {
				Selectedball (4, item);
			} else if (item.name == "BallCover 6") {
				Selectedball (5, item);
			} else if (item.name == "BallCover 7") {
				Selectedball (6, item);
			} else if (item.name == "BallCover 8") {
				Selectedball (7, item);
			}
			// A new if chain starts here and again at the BallCover 11 check; the item names
			// differ, so only one branch still runs per tap, and BackButton and the video buttons
			// belong to the third chain.
			if (item.name == "BallCover 9") {
				Selectedball (8, item);
			} else if (item.name == "BallCover 10") {
				Selectedball (9, item);
			}
			if (item.name == "BallCover 11") {
				Selectedball (10, item);
			} else if (item.name == "BallCover 12") {
				Selectedball (11, item);
			} else if (item.name == "BackButton") {
				// Input is disabled and the component switched off, so nothing here runs while the
				// confirmation screen is up.
				_screenManager.DisableInput();
				GameManager.instance.subScreenManager.LoadScreen("AreYouSureScreen");
				this.enabled = false;

			}
			else if(item.name == "VideoAdsfour")
			{
				// Video-ad buttons go through Selectedball with the matching ball item, so a
				// locked ball opens the unlock popup and an available one toggles like its cover;
				// index 3 is ball 4.
				Selectedball (3, videoballs[3]);
			}
			else if(item.name == "VideoAdsfive")
			{
				Selectedball (4, videoballs[4]);
			}
			else if(item.name == "VideoAdsSix")
			{
				Selectedball (5, videoballs[5]);
			}
			else if(item.name == "VideoAdsSeven")
			{
				Selectedball (6, videoballs[6]);
			}
			else if(item.name == "VideoAdsEight")
			{
				Selectedball (7, videoballs[7]);
			}
			else if(item.name == "VideoAdsNIne")
			{
				Selectedball (8, videoballs[8]);
			}
			else if(item.name == "VideoAdsTen")
			{
				Selectedball (9, videoballs[9]);
			}
			else if(item.name == "VideoAdsEleven")
			{
				Selectedball (10, videoballs[10]);
			}
			else if(item.name == "VideoAdsTwelve")
			{
				Selectedball (11, videoballs[11]);
			}
		}
	}
	
	//On back button,Are you sure screen is loaded
	//===========================================
	public override void OnBackButton(string pString)
	{
		// Does the same as a tap on BackButton.
		_screenManager.DisableInput();
		GameManager.instance.subScreenManager.LoadScreen("AreYouSureScreen");
		this.enabled = false;

	}
	//Update Ball lock Status
	//==========================================
	void UpdateLockStatus()
	{
		for(int i=0;i<GameManager.instance.balls.Count;i++)
		{
			// In practice the first six balls never show a lock. Otherwise a lock shows only when
			// the ball is locked and has no uses left.
			if(GameManager.instance.Game.gameSubType == GameSubType.Practice && i < 6)
			{
				locks[i].gameObject.SetActive(false);
			}
			else
			{
				//If Ball is locked
				if(GameManager.instance.balls[i].isLocked && (GameManager.instance.balls[i].ballavailability <= 0))
				{	
					//Set Active True and the Ball background is changed to Red
					
					locks[i].gameObject.SetActive(true);
					// Swapping the two textures undoes itself when repeated;
					// UpdateNotAvailableBalls and SwapSelecLockedTexture use the same swap.
					Texture2D tempTex = Balls[i]._texSelectedState;
					Balls[i]._texSelectedState = Balls[i]._texLockedState;
					Balls[i]._texLockedState = tempTex;
				}
				else
				{
					locks[i].gameObject.SetActive(false);
				}						
			}
		}
	}
	//To Check the Ball is not Locked and to Play Sound
	//==============================
	public void Selectedball(int selectedBallIndex,GUIItem selectedItem)
	{
		// Stored in GameManager before the lock test, so UpdateTextandTexture and the popups can
		// later tell which ball was tapped.
		GameManager.instance._ballindex = selectedBallIndex;
		// A visible lock refuses the pick, and the build type decides which popup opens.
		if(locks[selectedBallIndex].gameObject.activeSelf)
		{
			SoundManager.instance.ErrorSound();
			switch(ExternalInterfaceHandler.Instance.BuildType)
			{
			case eEXTERNAL_Build_Type.Free:
				LoadWantToUnlock();
				break;
			case eEXTERNAL_Build_Type.Premium:
				LoadConfirmationPopUp();
				break;
			case eEXTERNAL_Build_Type.Custom:
				LoadConfirmationPopUp();
				break;
			case eEXTERNAL_Build_Type.FreeWithAlphonso:
				LoadWantToUnlock();
				break;
			}
			return;
		}
		else
		{
			
			SoundManager.instance.ClickSound();
			//Check if Ball is selected or not
			
			GUIItemButton ballButton= selectedItem.GetComponent<GUIItemButton>();
			// A ball counts as selected when its normal texture is the same object as its selected
			// texture, as set at the end of this method.
			if(ballButton._texNormalState == ballButton._texSelectedState)
			{
				// When leaving a full set of three, running UpdateNotAvailableBalls again swaps
				// the unselected balls back.
				if(selectedBalls.Count >= 3)
				{
					UpdateNotAvailableBalls();

				}

				// Deselecting ball index 3 or above gives back the use taken on selection.
				// Example: index 4 is ball 5, so UpdateTrialValues(5, 1) raises TempBallused by
				// one and writes the count to label 1.
				if(selectedBallIndex >= 3)
				{
					UpdateTrialValues(selectedBallIndex+1,1);
				}
				selectedBalls.Remove (ballButton);
				
				//If no of Balls are less than 3,Play button will be deactivated
				//=======================================================
				if(selectedBalls.Count != 3)
				{
					playButton.gameObject.SetActive(false);
					selectthreeBallsText.gameObject.SetActive(true);
					selectthreeBallsImage.gameObject.SetActive(true);
				}
				else
				{
					playButton.gameObject.SetActive(true);
					selectthreeBallsText.gameObject.SetActive(false);
					selectthreeBallsImage.gameObject.SetActive(false);
				}
				
				//=========================================================
				selectedBallIndexes.Remove(selectedBallIndex);
				
				//Ball is reset
				//=============================================
				selectedItem.GetComponent<GUITexture>().texture = ballButton._texDisabledState;

				// The deselected ball now shows its disabled texture, which also makes the
				// selected test above false.
				ballButton._texNormalState = ballButton._texDisabledState;
			}
			else
			{
				// A fourth pick is refused: the play-button state is reapplied,
				// GameManager.instance.BallSelectionInfo is called when exactly three are held,
				// and nothing is added.
				if(selectedBalls.Count >= 3)
				{
					if(selectedBalls.Count != 3)
					{
						playButton.gameObject.SetActive(false);
						selectthreeBallsText.gameObject.SetActive(true);
						selectthreeBallsImage.gameObject.SetActive(true);
					}
					else
					{
						playButton.gameObject.SetActive(true);
						selectthreeBallsText.gameObject.SetActive(false);
						selectthreeBallsImage.gameObject.SetActive(false);
						GameManager.instance.BallSelectionInfo();
					}
					return;
				}

				// Picking ball index 3 or above takes one use into TempBallused before the ball
				// joins the lists.
				if(selectedBallIndex >= 3)
				{
					UpdateTrialValues(selectedBallIndex+1,-1);
				}

				selectedBalls.Add (ballButton);
				selectedBallIndexes.Add(selectedBallIndex);
				//If Ball is Selected it is highlighted
				//======================================
				selectedItem.GetComponent<GUITexture>().texture = ballButton._texSelectedState;
				ballButton._texNormalState = ballButton._texSelectedState;
				//If no of Balls are less than 3,Play button will be deactivated
				//=========================================
				
				if(selectedBalls.Count != 3)
				{
					playButton.gameObject.SetActive(false);
					selectthreeBallsText.gameObject.SetActive(true);
					selectthreeBallsImage.gameObject.SetActive(true);
				}
				else
				{
					playButton.gameObject.SetActive(true);
					selectthreeBallsText.gameObject.SetActive(false);
					selectthreeBallsImage.gameObject.SetActive(false);
				}

				// Reaching three swaps the textures of every other unlocked ball.
				if(selectedBalls.Count >= 3)
				{
					UpdateNotAvailableBalls();
				}
			}
		}
	}
	/// <summary>
	/// Swaps the selected and locked textures of every ball that is neither locked nor selected, so
	/// calling it on reaching three and again on leaving three puts the originals back.
	/// </summary>
	void UpdateNotAvailableBalls()
	{
		bool isHighLighted = false;
		for(int i=0;i<Balls.Length;i++)
		{
			if(locks[i].gameObject.activeSelf)
			{
				continue;
			}
			isHighLighted = false;
			foreach(GUIItemButton ball in selectedBalls)
			{
				if(ball == Balls[i])
				{
					isHighLighted = true;
				}
			}

			if(isHighLighted == false)
			{
				Texture2D tempTex = Balls[i]._texSelectedState;
				Balls[i]._texSelectedState = Balls[i]._texLockedState;
				Balls[i]._texLockedState = tempTex;
			}
		}
	}
	//Load Confirmation Pop Up
	//=================================================
	void LoadConfirmationPopUp()
	{
		_screenManager.DisableInput();
		// Passes this screen's GameObject name through userdata before opening the popup.
		_screenManager.userdata = gameObject.name;
		GameManager.instance.subScreenManager.LoadScreen("UnlockBallConfirmationScreen");
	}
	//Load WantTo Unlock ScreenManager
	//=============================================================================
	void LoadWantToUnlock()
	{
		// Also records this page in GameManager._CurrentBallSelectionPage before opening the
		// popup.
		GameManager.instance._CurrentBallSelectionPage = this;
		_screenManager.DisableInput();
		_screenManager.userdata = gameObject.name;
		GameManager.instance.subScreenManager.LoadScreen("WanttoUnlockballpopup");
	}
	void VideoAdsCallBack(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
	{
		// Only the exact status string "true" counts as a watched video; any other value changes
		// nothing.
		if(receivedStatus == "true")
		{
			// This runs first, so an unlock earned by this video is already applied when the lock
			// test below runs.
			CheckBallUnlockCondition(miVideonumber-1);
			// If the video did not unlock the ball, it grants the per-video free uses and removes
			// the lock icon. An unlock has had its texture swapped in UpdateTextandTexture; a ball
			// that had no uses before this reward is swapped here.
			if(GameManager.instance.balls[miVideonumber-1].isLocked == true)
			{
				if(GameManager.instance.balls[miVideonumber-1].ballavailability == 0)
				{
					SwapSelecLockedTexture(miVideonumber-1);
				}
				AddTrialCount(miVideonumber,GameManager.instance.balls [miVideonumber - 1].freeballonwatchvideo);
				locks[miVideonumber - 1].gameObject.SetActive (false);
			}
		}
	}
	/// <summary>
	/// pBallnumber is 1-based. Only locked balls are counted, and in practice balls 1 to 6 are
	/// skipped. Example: ball 7 with ballavailability 2 and TempBallused 0, picked with -1, gets
	/// TempBallused -1 and shows 1 on label 3.
	/// </summary>
	void UpdateTrialValues(int pBallnumber,int pfreeballs)
	{
		if(GameManager.instance.balls [pBallnumber-1].isLocked == true)
		{
			if(GameManager.instance.Game.gameSubType == GameSubType.Practice && pBallnumber < 7)
			{
				print("---------");
			}
			else
			{
				GameManager.instance.balls[pBallnumber-1].TempBallused = GameManager.instance.balls [pBallnumber - 1].TempBallused + pfreeballs;
				int remainingCount = GameManager.instance.balls[pBallnumber-1].ballavailability + GameManager.instance.balls [pBallnumber - 1].TempBallused;
				_Remainingballinfo[pBallnumber-4].text = remainingCount.ToString();
			}
		}
	}

	//Add Free Trial Value
	void AddTrialCount(int pBallnumber,int pfreeballs)
	{
		// Example: ball 6 with ballavailability 0, TempBallused -1 and a reward of 2 ends with
		// availability 2 and shows 1 on label 2.
		if(GameManager.instance.balls [pBallnumber - 1].isLocked == true)
		{
			if(GameManager.instance.Game.gameSubType == GameSubType.Practice && pBallnumber < 7)
			{
				print("---------");
			}
			else
			{
				// Video rewards go straight into the stored availability, unlike picks, which only
				// move TempBallused; the count shown takes in both.
				GameManager.instance.balls[pBallnumber-1].ballavailability = GameManager.instance.balls [pBallnumber - 1].ballavailability + pfreeballs;
				_Remainingballinfo[pBallnumber - 4].text = (GameManager.instance.balls[pBallnumber-1].ballavailability + GameManager.instance.balls[pBallnumber-1].TempBallused).ToString();
			}
		}
	}

	void SetTrialCountBgAndText()
	{
		// Label i belongs to ball index i+3. It shows stored availability plus pending
		// TempBallused, and the label, video button and background are blanked once the ball is
		// unlocked.
		for(int i=0;i<=_Remainingballinfo.Length-1;i++)
		{
			// In practice the first three labels, for balls 4 to 6, are hidden with their video
			// buttons and backgrounds, and locks[i] is switched off.
			if(GameManager.instance.Game.gameSubType == GameSubType.Practice && i<3)
			{
				_VideoAdsButton[i].SetActive(false);
				_BallLeftInfoBG[i].gameObject.SetActive(false);
				_Remainingballinfo[i].text = string.Empty;
				locks[i].gameObject.SetActive(false);
			}
			else
			{
				_Remainingballinfo[i].text = (GameManager.instance.balls[i+3].ballavailability + GameManager.instance.balls[i+3].TempBallused).ToString();
				if(GameManager.instance.balls[i+3].isLocked == false)
				{
					_Remainingballinfo[i].text = string.Empty;
					_VideoAdsButton[i].SetActive(false);
					_BallLeftInfoBG[i].gameObject.SetActive(false);
				}

				// The lock icon for ball i+3 shows only while that ball is locked with no uses
				// left.
				if((GameManager.instance.balls[i+3].ballavailability <= 0) && (GameManager.instance.balls[i+3].isLocked))
				{
					locks[i+3].gameObject.SetActive(true);
				}
				else
				{
					locks[i+3].gameObject.SetActive(false);
				}
				if(GameManager.instance.Game.gameSubType == GameSubType.Practice && i<=2)
				{
					_VideoAdsButton[i].SetActive(false);
					_BallLeftInfoBG[i].gameObject.SetActive(false);
					_Remainingballinfo[i].text = string.Empty;
				}
			}
		}
	}

	/// <summary>
	/// Public refresh after an unlock or reward for the ball stored in
	/// GameManager.instance._ballindex. Labels and locks are rebuilt, then the ball's textures are
	/// swapped if it is now unlocked or has uses.
	/// </summary>
	public void UpdateTextandTexture()
	{
		SetTrialCountBgAndText ();
		int ballIndex = GameManager.instance._ballindex;
		if((GameManager.instance.balls[ballIndex].isLocked == false) || (GameManager.instance.balls[ballIndex].ballavailability >0))
		{
			SwapSelecLockedTexture(ballIndex);
		}
	}

	/// <summary>
	/// No swap happens while exactly three balls are selected.
	/// </summary>
	void SwapSelecLockedTexture(int index)
	{
		if(!(selectedBalls.Count == 3))
		{
			Texture2D tempTex = Balls[index]._texSelectedState;
			Balls[index]._texSelectedState = Balls[index]._texLockedState;
			Balls[index]._texLockedState = tempTex;
		}

	}
	void OnDestroy()
	{
		CancelInvoke ("GenerateBallinfobar");
		// Saves ball data and coins through GameManager as the screen is destroyed.
		GameManager.instance.SaveBallDataandcoins ();
		
		// Only the normal screen's name is saved. The device-name default is not, so an untouched
		// name keeps following the device.
		if(selectionType == SelectionType.Normal && name != SystemInfo.deviceName)
		{
			PlayerPrefs.SetString("PlayerNameNormal",name);
		}
		
		// The info bar is a separate instance, so it has to be destroyed along with this screen.
		if(_refballinfobar != null)
		{
			Destroy(_refballinfobar);
		}
	}
	/// <summary>
	/// _VideoWatched goes up by one per call and unlocks the ball only when it equals
	/// _RequiredVideoToUnlock exactly; with 3 required, the third call unlocks it.
	/// UpdateTextandTexture then refreshes the ball in _ballindex.
	/// </summary>
	void CheckBallUnlockCondition(int pballIndex)
	{
		GameManager.instance.balls [pballIndex]._VideoWatched++;
		if(GameManager.instance.balls[pballIndex]._VideoWatched == GameManager.instance.balls[pballIndex]._RequiredVideoToUnlock)
		{
			GameManager.instance.balls[pballIndex].isLocked = false;
		}
		UpdateTextandTexture();
	}

	void GenerateBallinfobar()
	{
		// Unity's null test is also true once the instance has been destroyed, so a closed bar is
		// created again on the next repeat.
		if(_refballinfobar == null)
		{
			_refballinfobar = Instantiate (_ballinfobar);
		}
	}
	void OnWifi()
	{
		// Hides every remaining-use label, video button and background, whatever each ball's
		// state.
		for(int i=0;i<=_Remainingballinfo.Length-1;i++)
		{
			_VideoAdsButton[i].SetActive(false);
			_BallLeftInfoBG[i].gameObject.SetActive(false);
			_Remainingballinfo[i].text = string.Empty;
		}
	}
}
