/*
 * Builds the game-over scorecard and reacts to its buttons. Awake finds the per-player, per-frame
 * text slots among this object's children. It fills them from each player's frames and running
 * totals, and once every player has a full set of totals it picks the winner, shows high-score and
 * winner images, reports the result to EventManager and sends an analytics event. Awake also
 * registers UpdateScoreInSession as GameManager's score-update callback, so later score updates
 * redraw the same slots. The back button and the menu buttons reset the game, then either end a
 * WiFi/Bluetooth session or load another screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOverGUIItemsManager : GUIItemsManager {

	/// <summary>
	/// Shown for local games and hidden for WiFi/Bluetooth multiplayer; see UpdateButton.
	/// </summary>
	public GUIItemButton mainMenuButton;
	public GUIItemButton mainRestartButton;
	/// <summary>
	/// The only menu button shown for WiFi/Bluetooth multiplayer.
	/// </summary>
	public GUIItemButton middleMenuButton;

	/// <summary>
	/// Index 0 is player 0's high-score badge and index 1 is player 1's; all are hidden in Awake
	/// before any is shown.
	/// </summary>
	public GUIItemImage[] newHighScore;
	/// <summary>
	/// Index 0 or 1 marks the winning player; the last entry is the one shown on a tie.
	/// </summary>
	public GUIItemImage[] winnerImages;

	/// <summary>
	/// One label per player, in the same order as GameManager.instance.Players.
	/// </summary>
	public List<GUIItemText> playerNames = new List<GUIItemText> ();

	/// <summary>
	/// One entry per player, holding that player's shot and total text slots in frame order.
	/// </summary>
	private List<UIScoreManager> uiScore;

	// Use this for initialization
	void Awake () {

		GameManager.instance.OnFullAds(3);

		// Plain assignment, so this replaces whatever handler the callback held before.
		GameManager.instance.OnreceiveUpdateScore = UpdateScoreInSession;

		// Only multiplayer that is not OnDevice counts as online here.
		if (GameManager.instance.Game.gameType == GameType.MultiPlayer) {

			if(GameManager.instance.Game.gameSubType != GameSubType.OnDevice)
			{
				UpdateButton(true);
			}
			else
			{
				UpdateButton(false);
			}
		}
		else
		{
			UpdateButton(false);
		}

		Transform child = null;
		GUIItemText textObj = new GUIItemText();

		// Built before the child lookup, because the lookup indexes it by player number.
		uiScore = new List<UIScoreManager>();

		int i = 0, j = 0;

		for (i = 0; i < GameManager.instance.Players.Count; i++) {
			UIScoreManager tempUIScore = new UIScoreManager();
			uiScore.Add(tempUIScore);
		}

		// fetching nodes from this gameobject

		for (i = 1; i <= GameManager.instance.CurrentPlayer.maxFrames; i++) {
			for (j = 1; j <= uiScore.Count ; j++) {

				// Children are named player_frame_shot, 1-based, so "2_3_1" is player 2, frame 3,
				// first shot. Missing children are skipped, so shotScores holds only the slots
				// that exist, in frame-then-shot order.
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

				// Frame totals are named player_t_frame, so "1_t_4" is player 1's total slot for
				// frame 4.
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

		// Shot texts are written to consecutive shotScores slots across all frames, so each
		// displayed shot needs a found slot in the same order. For example, if frame 1 shows "X"
		// and frame 2 shows "7" and "/", they go to slots 0, 1 and 2.
		for(i =0; i < uiScore.Count; i++)
		{
			count = 0;

			for(j = 0; j < GameManager.instance.Players[i].frames.Count; j++)
			{
				// A frame may be played before it has a total, so a total is written only when
				// finalTotalScoreList already has an entry for that frame index.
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

		// Shows at most the first three characters, so "Alexander" becomes "Ale". Empty names
		// leave the label as it was.
		for (i = 0; i < playerNames.Count; i++) {
			int lnth = GameManager.instance.Players[i].playerName.Length;
			if(lnth > 0)
				playerNames[i].GetComponent<GUIText>().text = GameManager.instance.Players[i].playerName.Substring(0,lnth>=3?3:lnth);
		}

		// Every badge and winner image starts hidden; the code below turns on only the ones that
		// apply.
		foreach (var item in newHighScore) {
			item.gameObject.SetActive(false);
		}

		foreach (var item in winnerImages) {
			item.gameObject.SetActive(false);
		}

		int p1Score = 0;
		int p2Score = 0;

		// Two-player modes: scores are compared only after the game has finished for everyone.
		if(GameManager.instance.Game.gameSubType == GameSubType.OnDevice || GameManager.instance.Game.gameSubType == GameSubType.WiFi
		   || GameManager.instance.Game.gameSubType == GameSubType.BlueTooth)
		{
			bool isActive = true;
			// The game counts as finished only when every player has at least as many totals as
			// player 0's maxFrames.
			foreach(AddPlayer item in GameManager.instance.Players)
			{
				if(item.finalTotalScoreList.Count < GameManager.instance.Players[0].maxFrames)
				{
					isActive = false;
					break;
				}
			}
			
			if(isActive)
			{
				// The last running total is the final score, stored as text and parsed here.
				p1Score = int.Parse(GameManager.instance.Players[0].finalTotalScoreList[GameManager.instance.Players[0].finalTotalScoreList.Count-1]);
				p2Score = int.Parse(GameManager.instance.Players[1].finalTotalScoreList[GameManager.instance.Players[1].finalTotalScoreList.Count-1]);

				// With no stored "User1Score", OnDevice badges whichever player scored higher and
				// none on a tie. WiFi and Bluetooth always badge player 0.
				if(EventManager.instance.DataStorage("User1Score",string.Empty,true) == string.Empty)
				{
					if(GameManager.instance.Game.gameSubType == GameSubType.OnDevice)
					{
						if(p2Score > p1Score)
						{
							newHighScore[1].gameObject.SetActive(true);
						}
						else if(p2Score < p1Score)
						{
							newHighScore[0].gameObject.SetActive(true);
						}

					}
					else
					{
						newHighScore[0].gameObject.SetActive(true);
					}
				}
				else 
				{
					// Player 1's badge is considered only on OnDevice, and only when player 0 did
					// not beat the stored score.
					if( p1Score > int.Parse(EventManager.instance.DataStorage("User1Score",string.Empty,true)))
					{
						newHighScore[0].gameObject.SetActive(true);
					}
					else if(p2Score > int.Parse(EventManager.instance.DataStorage("User1Score",string.Empty,true)) 
					        && GameManager.instance.Game.gameSubType == GameSubType.OnDevice)
					{
						newHighScore[1].gameObject.SetActive(true);
					}
				}


				// The winner's name and score go first, then the loser's.
				// On a tie, the last winnerImages entry is shown and player 0's name goes first.
				if(p2Score > p1Score)
				{
					winnerImages[1].gameObject.SetActive(true);
					EventManager.instance.updateScoreForWinner(GameManager.instance.Players[1].playerName,GameManager.instance.Players[0].playerName,p2Score,p1Score);
				}
				else if(p2Score < p1Score)
				{
					winnerImages[0].gameObject.SetActive(true);
					EventManager.instance.updateScoreForWinner(GameManager.instance.Players[0].playerName,GameManager.instance.Players[1].playerName,p1Score,p2Score);
				}
				else
				{
					winnerImages[winnerImages.Length-1].gameObject.SetActive(true);
					EventManager.instance.updateScoreForWinner(GameManager.instance.Players[0].playerName,GameManager.instance.Players[1].playerName,p1Score,p2Score);
				}

				// Sent only once the finished-game check has passed.
				SendGogleAnalyticsEventOnGameOver();
			}
		}
		else
		{
			// Single-player modes use only player 0's final score.
			bool isActive = true;
			foreach(AddPlayer item in GameManager.instance.Players)
			{
				if(item.finalTotalScoreList.Count < GameManager.instance.Players[0].maxFrames)
				{
					isActive = false;
					break;
				}
			}

			if(isActive)
			{
				p1Score = int.Parse(GameManager.instance.Players[0].finalTotalScoreList[GameManager.instance.Players[0].finalTotalScoreList.Count-1]);

				// With no stored score, a zero game gets no badge; otherwise the score must be
				// strictly above the stored one.
				if(EventManager.instance.DataStorage("User1Score",string.Empty,true) == string.Empty && p1Score != 0)
				{
					newHighScore[0].gameObject.SetActive(true);
				}
				else if(EventManager.instance.DataStorage("User1Score",string.Empty,true) != string.Empty
				        && p1Score > int.Parse(EventManager.instance.DataStorage("User1Score",string.Empty,true)))
				{
					newHighScore[0].gameObject.SetActive(true);
				}

				// No opponent, so the loser's name is empty and the loser's score is 0.
				EventManager.instance.updateScoreForWinner(GameManager.instance.Players[0].playerName,string.Empty,p1Score,0);

				SendGogleAnalyticsEventOnGameOver();
			}
		}
	}
	
	// Use this for initialization
	void Start () {

		base.Init ();
	}

	/// <summary>
	/// Resets the game state, then ends the session for WiFi/Bluetooth or goes home. CashPlay
	/// leaves the screen unchanged.
	/// </summary>
	public override void OnBackButton (string pString)
	{
		GameManager.instance.ResetData ();
		GameManager.instance.ResetPins ();
		EventManager.instance.GamePauseTrigger ();
		GameManager.instance.SetUICamera (CameraMovementType.elliptical, true);

		// Passed as the QuitGameSession payload for networked games.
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

			_screenManager.LoadScreen("HomeScreen");
			break;
		}

		GameManager.instance.OnFullAds(3);
	}

	public override void OnSelectedEvent (GUIItem item) {

		// Can use screenManager if want to switch screen, or DialogManager if want to
		// do something like popup messagebox

		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			// Clicks are handled only while the manager is in the Settled state.
			SoundManager.instance.ClickSound();

			// Both menu buttons follow the same steps as the back button, except that they do not
			// call OnFullAds.
			if(item.name == "MenuButton" || item.name == "MiddleMenuButton")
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
					
					_screenManager.LoadScreen("HomeScreen");
					break;
				}
			}
			else if(item.name == "RestartButton")
			{
				// Same reset as the menu path, followed by a success analytics event before the
				// screen change.
				GameManager.instance.ResetData();
				GameManager.instance.ResetPins();
				EventManager.instance.GamePauseTrigger();
				GameManager.instance.SetUICamera(CameraMovementType.elliptical,true);

				string heading = GameManager.instance.sessionForceQuitHeading + "_" + GameManager.instance.sessionForceQuitSubHeading;

				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Session_GamePlay_Success",null);

				// OnDevice restarts through BallSelectionSinglePlayer, while subtypes with no case
				// of their own go to BallSelection.
				switch (GameManager.instance.Game.gameSubType) {
				case GameSubType.OnDevice:
					_screenManager.LoadScreen("BallSelectionSinglePlayer");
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
					
					_screenManager.LoadScreen("BallSelection");
					break;
				}

				// Sent after the switch for every subtype, including CashPlay and the networked
				// ones.
				SendGogleAnalyticsEventOnRestart();

			}

		}


	}

	public override void OnEntryAnimationCompleted () {

		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;

		if (GameManager.instance.Game.gameType == GameType.SinglePlayer) {
			
			switch (ExternalInterfaceHandler.Instance.BuildType) {
			case eEXTERNAL_Build_Type.Custom:
				break;
			case eEXTERNAL_Build_Type.Free:
				break;
			case eEXTERNAL_Build_Type.Premium:
				break;
			}
		}

		GameManager.instance.OnBannerAds (true, true);
	}

	public override void OnExitAnimationCompleted () {

	}

	/// <summary>
	/// Online (true) shows only the middle menu button; offline shows the main menu and restart
	/// buttons. Unassigned buttons are skipped.
	/// </summary>
	public void UpdateButton(bool isOnline)
	{
		if(mainMenuButton != null)
		{
			mainMenuButton.gameObject.SetActive(!isOnline);
		}

		if(mainRestartButton != null)
		{
			mainRestartButton.gameObject.SetActive(!isOnline);
		}

		if(middleMenuButton != null)
		{
			middleMenuButton.gameObject.SetActive(isOnline);
		}
		
	}

	/// <summary>
	/// Runs through OnreceiveUpdateScore and redraws the slots found in Awake the same way Awake
	/// does. Once player 1 has maxFrames totals and every player is finished, it also picks the
	/// winner. It indexes Players[1], so it needs at least two players.
	/// </summary>
	public void UpdateScoreInSession()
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

		if(GameManager.instance.Players[1].finalTotalScoreList.Count == GameManager.instance.Players[1].maxFrames)
		{

			int p1Score = 0;
			int p2Score = 0;

			bool isActive = true;
			foreach(AddPlayer item in GameManager.instance.Players)
			{
				if(item.finalTotalScoreList.Count < GameManager.instance.Players[0].maxFrames)
				{
					isActive = false;
					break;
				}
			}
			
			if(isActive)
			{
				p1Score = int.Parse(GameManager.instance.Players[0].finalTotalScoreList[GameManager.instance.Players[0].finalTotalScoreList.Count-1]);
				p2Score = int.Parse(GameManager.instance.Players[1].finalTotalScoreList[GameManager.instance.Players[1].finalTotalScoreList.Count-1]);

				// Only player 0's score is compared with the stored record here, and the badge is
				// shown when no record is stored.
				if(EventManager.instance.DataStorage("User1Score",string.Empty,true) == "")
				{
					newHighScore[0].gameObject.SetActive(true);
				}
				else if( p1Score > int.Parse(EventManager.instance.DataStorage("User1Score",string.Empty,true)))
				{
					newHighScore[0].gameObject.SetActive(true);
				}
				
				// The winner's name and score go first, then the loser's; on a tie player 0's go first.
				if(p2Score < p1Score)
				{
					winnerImages[0].gameObject.SetActive(true);
					EventManager.instance.updateScoreForWinner(GameManager.instance.Players[0].playerName,GameManager.instance.Players[1].playerName,p1Score,p2Score);
				}
				else if(p2Score > p1Score)
				{
					winnerImages[1].gameObject.SetActive(true);
					EventManager.instance.updateScoreForWinner(GameManager.instance.Players[1].playerName,GameManager.instance.Players[0].playerName,p2Score,p1Score);
				}
				else
				{
					winnerImages[winnerImages.Length-1].gameObject.SetActive(true);
					EventManager.instance.updateScoreForWinner(GameManager.instance.Players[0].playerName,GameManager.instance.Players[1].playerName,p1Score,p2Score);
				}	

				SendGogleAnalyticsEventOnGameOver();

			}
		}
	}

	/// <summary>
	/// Practice and any subtype without a case send nothing.
	/// </summary>
	void SendGogleAnalyticsEventOnGameOver()
	{
		switch(GameManager.instance.Game.gameSubType)
		{

		case GameSubType.Practice:
			break;
			
		case GameSubType.Exhibition:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_ExhibitionGameOver_GameOver",null);

			break;
		case GameSubType.WiFi:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_WiFiGameOver_GameOver",null);

			break;
		case GameSubType.OnDevice:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_2PlayerGameOver_GameOver",null);

			break;
		case GameSubType.BlueTooth:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_BluetoothGameOver_GameOver",null);

			break;
		}
	}

	/// <summary>
	/// Uses the "RestartOnGameover" event names. Tournament builds its event name from the matching
	/// tournament's name.
	/// </summary>
	void SendGogleAnalyticsEventOnRestart()
	{
		switch(GameManager.instance.Game.gameSubType)
		{
			
		case GameSubType.Practice:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_Practice_RestartOnGameover",null);
			
			break;
			
		case GameSubType.Exhibition:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_ExhibitionEntered_RestartOnGameover",null);
			
			break;

		case GameSubType.Tournament:
			
			// Matches tournaments by target score against player 0. The first word of the name
			// goes into the event, so "Gold Cup" gives "Tournament_GoldEntered_Restart". Each
			// matching tournament sends its own event.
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
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_WiFiEntered_RestartOnGameover",null);

			break;

		case GameSubType.OnDevice:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_2PlayerEntered_RestartOnGameover",null);

			break;

		case GameSubType.BlueTooth:
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Multiplayer_BluetoothEntered_RestartOnGameover",null);

			break;
		}
	}
}

/// <summary>
/// Text slots for one player, filled by the child lookups in the score screens.
/// </summary>
[System.Serializable]
public class UIScoreManager
{
	public string name = string.Empty;
	public List<GUIItemText> shotScores = new List<GUIItemText>();
	public List<GUIItemText> totalScores = new List<GUIItemText>();
}
