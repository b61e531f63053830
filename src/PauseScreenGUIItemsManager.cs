/*
 * Drives the pause screen's scorecard and buttons. Awake finds the same player_frame_shot text
 * slots as the game-over screen, fills them from current scores and takes over GameManager's
 * score-update callback to keep them current. Practice mode hides the scorecard and skips all of
 * that. Resume and back return to the screen named in GameManager.lastScreen. Menu and restart
 * reset the game, then end a networked session or load another screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseScreenGUIItemsManager : GUIItemsManager {

	/// <summary>
	/// Hidden in Awake for WiFi/Bluetooth multiplayer.
	/// </summary>
	public GUIItemButton restartButton;

	public GUIItemImage scorecard;

	public GUIItemText[] scores;

	/// <summary>
	/// Hidden in Start together with _BallSelection, but only when _BallSelection is assigned.
	/// </summary>
	public GameObject _BallSelectionCover;

	public GameObject _BallSelection;

	public List<GUIItemText> playerNames = new List<GUIItemText>();

	/// <summary>
	/// Stays null in Practice mode because Awake returns before building it.
	/// </summary>
	List<UIScoreManager> uiScore;

	// Use this for initialization
	void Awake () {

		GameManager.instance.OnFullAds(2);

		// Replaces any earlier handler, such as the game-over screen's, with this screen's redraw.
		GameManager.instance.OnreceiveUpdateScore = UpdateScoreInSession;

		if(GameManager.instance.Game.gameType == GameType.MultiPlayer)
		{
			if(GameManager.instance.Game.gameSubType != GameSubType.OnDevice)
			{
				if (restartButton != null)
					restartButton.gameObject.SetActive(false);
			}
		}

		// Practice has no scorecard, so its image, the first player label and every score text are
		// hidden.
		if(GameManager.instance.Game.gameSubType == GameSubType.Practice)
		{
			if(scorecard != null)
			{
				scorecard.gameObject.SetActive(false);
			}

			playerNames[0].gameObject.SetActive(false);

			if(scores.Length > 0)
			{
				foreach(GUIItemText item in scores)
				{
					item.gameObject.SetActive(false);
				}
			}

			return;
		}

		Transform child = null;
		GUIItemText textObj;
		
		uiScore = new List<UIScoreManager>();
		
		int i = 0, j = 0;
		
		for (i = 0; i < GameManager.instance.Players.Count; i++) {
			UIScoreManager tempUIScore = new UIScoreManager();
			uiScore.Add(tempUIScore);
		}
		
		// fetching nodes from this gameobject
		
		for (i = 1; i <= GameManager.instance.CurrentPlayer.maxFrames; i++) {
			// Child names follow player_frame_shot and player_t_frame, both 1-based; missing
			// children are skipped, so the slot lists stay in frame order.
			for (j = 1; j <= uiScore.Count ; j++) {
				
				child = transform.Find(j + "_" + i + "_" + 1);
				if(child != null)
				{
					textObj = child.GetComponent<GUIItemText>();
					if(textObj != null)
					{
						uiScore[j-1].shotScores.Add(textObj);
					}
				}
				
				child = transform.Find(j + "_" + i + "_" + 2);
				if(child != null)
				{
					textObj = child.GetComponent<GUIItemText>();
					if(textObj != null)
					{
						uiScore[j-1].shotScores.Add(textObj);
					}
				}
				
				child = transform.Find(j + "_" + i + "_" + 3);
				if(child != null)
				{
					textObj = child.GetComponent<GUIItemText>();
					if(textObj != null)
					{
						uiScore[j-1].shotScores.Add(textObj);
					}
				}
				
				child = transform.Find(j + "_t_" + i);
				if(child != null)
				{
					textObj = child.GetComponent<GUIItemText>();
					if(textObj != null)
					{
						uiScore[j-1].totalScores.Add(textObj);
					}
				}
			}
		}

		// feeding values accordingly
		
		int count = 0;
		
		int m = 0;
		
		// Shot texts are written across all frames into consecutive shotScores slots, and a total
		// is written only when that frame already has a running total.
		for(i =0; i < uiScore.Count; i++)
		{
			count = 0;
			
			for(j = 0; j < GameManager.instance.Players[i].frames.Count; j++)
			{
				if(j < GameManager.instance.Players[i].finalTotalScoreList.Count)
				{
					uiScore[i].totalScores[j].GetComponent<GUIText>().text = GameManager.instance.Players[i].finalTotalScoreList[j];
				}
				
				for(m = 0; m < GameManager.instance.Players[i].frames[j].shotScoreToDisplay.Count; m ++)
				{
					uiScore[i].shotScores[count].GetComponent<GUIText>().text = GameManager.instance.Players[i].frames[j].shotScoreToDisplay[m];
					count ++;
				}
			}
		}
		
		// Labels show up to three characters of each name; empty names are left unchanged.
		for (i = 0; i < playerNames.Count; i++) {
			int lnth = GameManager.instance.Players[i].playerName.Length;
			if(lnth > 0)
				playerNames[i].GetComponent<GUIText>().text = GameManager.instance.Players[i].playerName.Substring(0,lnth>=3?3:lnth);
		}

	}

	/// <summary>
	/// Reopens the screen the pause came from. If lastScreen names neither screen, no screen is
	/// loaded, but the game still resumes.
	/// </summary>
	public override void OnBackButton (string pString) {

		if(GameManager.instance.lastScreen == "GamePlayScreenFull")
		{
			_screenManager.LoadScreen ("GamePlayScreenFull");
		}
		else if(GameManager.instance.lastScreen == "SelectBallScreen")
		{
			_screenManager.LoadScreen ("SelectBallScreen");
		}

		// Cleared so a later pause does not reuse a stale return target.
		GameManager.instance.lastScreen = string.Empty;

		EventManager.instance.GameResumeTrigger();

		SoundManager.instance.ClickSound();

		GameManager.instance.OnFullAds(2);

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
	}

	/// <summary>
	/// Handles clicks only while the manager is Settled, and a single click is checked against
	/// every button name.
	/// </summary>
	public override void OnSelectedEvent (GUIItem item) {
	
		// Can use screenManager if want to switch screen, or DialogManager if want to
		// do something like popup messagebox
		
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();

			if(item.name == "MenuButton")
			{
				GameManager.instance.ResetData();
				GameManager.instance.ResetPins();
				EventManager.instance.GamePauseTrigger();
				GameManager.instance.SetUICamera(CameraMovementType.elliptical,true);

				string heading = GameManager.instance.sessionForceQuitHeading + "_" + GameManager.instance.sessionForceQuitSubHeading;

				switch (GameManager.instance.Game.gameSubType) {
				case GameSubType.CashPlay:
					
					break;
				case GameSubType.BlueTooth:
					MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession,heading,null);

					break;
				case GameSubType.WiFi:
					MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession,heading,null);
					
					break;
				default:

					// Resets the data a second time, then loads the home screen through
					// GameManager's screen manager.
					GameManager.instance.ResetData();
					GameManager.instance.screenManager.LoadScreen ("HomeScreen");
					break;
				}
			}
			
			// Like the menu path, but sends the "RestartOnPause" events and picks the
			// ball-selection screen by subtype.
			if(item.name == "RestartButton")
			{
				GameManager.instance.ResetData();
				GameManager.instance.ResetPins();
				EventManager.instance.GamePauseTrigger();
				GameManager.instance.SetUICamera(CameraMovementType.elliptical,true);

				string heading = GameManager.instance.sessionForceQuitHeading + "_" + GameManager.instance.sessionForceQuitSubHeading;

				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Session_GamePlay_Success",null);

				switch (GameManager.instance.Game.gameSubType) {
				case GameSubType.OnDevice:
					GameManager.instance.screenManager.LoadScreen("BallSelectionSinglePlayer");
					break;
				case GameSubType.CashPlay:
					
					break;
				case GameSubType.BlueTooth:
					MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession,heading,null);

					break;
				case GameSubType.WiFi:
					MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession,heading,null);
					
					break;
				default:

					GameManager.instance.screenManager.LoadScreen ("BallSelection");
					break;
				}

				SendGogleAnalyticsEventOnRestart();
			}
			
			// Same return steps as the back button, apart from the extra click sound and OnFullAds
			// call there.
			if(item.name == "ResumeButton")
			{
				if(GameManager.instance.lastScreen == "GamePlayScreenFull")
				{
					_screenManager.LoadScreen ("GamePlayScreenFull");
				}
				else if(GameManager.instance.lastScreen == "SelectBallScreen")
				{
					_screenManager.LoadScreen ("SelectBallScreen");
				}

				GameManager.instance.lastScreen = string.Empty;

				EventManager.instance.GameResumeTrigger();		
				
				ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
			}
			
			if(item.name == "SettingButton")
			{
				// Stores this object's name so the settings screen can know which screen opened
				// it.
				_screenManager.userdata = this.gameObject.name;
				_screenManager.LoadScreen("SettingScreen");
			}
			else if( item.name == "BallSelection")
			{
				// Hides the gameplay ball and moves the camera to target-based mode while balls
				// are chosen.
				GameManager.instance.gamePlayBall.GetComponent<Renderer>().enabled = false;
				GameManager.instance.SetUICamera(CameraMovementType.targetbased,false);
			}
		}
		
	}

	// Use this for initialization
	void Start () {
		// Init runs first, then the ball-selection panel and its cover start hidden.
		base.Init ();

		if(_BallSelection != null)
		{
			_BallSelection.SetActive(false);
			_BallSelectionCover.SetActive(false);
		}
	}

	public override void OnEntryAnimationCompleted () {

		GameManager.instance.OnBannerAds (true, true);

		// Background full-screen ads stay active while paused; the back and resume paths turn them
		// off again.
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
	}

	/// <summary>
	/// Redraws scores the same way Awake does, with no winner logic. It depends on uiScore, which
	/// is set only outside Practice.
	/// </summary>
	void UpdateScoreInSession()
	{
		
		int i = 0, j = 0;
		int count = 0;
		int m = 0;
		
		for(i =0; i < uiScore.Count; i++)
		{
			count = 0;
			
			for(j = 0; j < GameManager.instance.Players[i].frames.Count; j++)
			{
				if(j < GameManager.instance.Players[i].finalTotalScoreList.Count)
				{
					uiScore[i].totalScores[j].GetComponent<GUIText>().text = GameManager.instance.Players[i].finalTotalScoreList[j];
				}

				for(m = 0; m < GameManager.instance.Players[i].frames[j].shotScoreToDisplay.Count; m ++)
				{
					uiScore[i].shotScores[count].GetComponent<GUIText>().text = GameManager.instance.Players[i].frames[j].shotScoreToDisplay[m];
					count ++;
				}
			}
		}		
	}

	void SendGogleAnalyticsEventOnRestart()
	{
		switch(GameManager.instance.Game.gameSubType)
		{
			
		case GameSubType.Practice:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_Practice_RestartOnPause",null);
			
			break;
			
		case GameSubType.Exhibition:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_ExhibitionEntered_RestartOnPause",null);
			
			break;		
			
		case GameSubType.Tournament:
			
			// The event name is built from the first word of each tournament whose target score
			// matches player 0's.
			for(int i=0;i<GameManager.instance.tournaments.Count;i++)
			{
				if(GameManager.instance.tournaments[i].targetScore == GameManager.instance.Players[0].targetScore)
				{
					string[] s = GameManager.instance.tournaments[i].tournamentName.Split(new char[]{' '});
					string m = "Tournament_" + s[0] + "Entered_Restart";
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,m,null);
				}
			}
			
			break;
			
		case GameSubType.WiFi:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_WiFiEntered_RestartOnPause",null);
			
			break;
			
		case GameSubType.OnDevice:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_2PlayerEntered_RestartOnPause",null);
			
			break;
			
		case GameSubType.BlueTooth:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_BluetoothEntered_RestartOnPause",null);
			
			break;
		}
	}
}
