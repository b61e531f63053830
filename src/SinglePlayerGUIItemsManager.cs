/*
 * Handles the single-player menu. Practice and Exhibition set the game type and subtype, replace
 * GameManager.Players with one new AddPlayer and load BallSelection. Tournament does the same
 * player setup but opens TournamentScreen as a sub-screen and disables input here. clickedItemName
 * records a back press, so that OnExitAnimationCompleted keeps persistent objects when returning
 * home and clears them on any other exit.
 */
using UnityEngine;

public class SinglePlayerGUIItemsManager : GUIItemsManager
{
	public GameObject _SinglePlayerImage;
	/// <summary>
	/// Stays empty unless back was pressed; OnExitAnimationCompleted reads it.
	/// </summary>
	string clickedItemName = string.Empty;
	
	void Awake()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"SinglePlayer",null);
	}
	// Use this for initialization
	void Start ()
	{
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		// Taps are handled only in the Settled state, and the click sound plays for every handled
		// tap.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();
			if(item.name == "Practice")
			{
				_screenManager.LoadScreen("BallSelection");//load the screen from the screenmanager
				GameManager.instance.Game.gameType = GameType.SinglePlayer;
				GameManager.instance.Game.gameSubType = GameSubType.Practice;
				// Clearing first leaves exactly one player, created through init.
				GameManager.instance.Players.Clear();
				AddPlayer addPlayer = new AddPlayer();
				addPlayer.init();
				GameManager.instance.Players.Add(addPlayer);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_Practice_Start",null);
			}
			else if(item.name == "Exhibition")
			{
				
				_screenManager.LoadScreen("BallSelection");//load the screen from the screenmanager
				GameManager.instance.Game.gameType = GameType.SinglePlayer;
				GameManager.instance.Game.gameSubType = GameSubType.Exhibition;
				GameManager.instance.Players.Clear();
				AddPlayer addPlayer = new AddPlayer();
				addPlayer.init();
				GameManager.instance.Players.Add(addPlayer);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"SinglePlayer_ExhibitionEntered_Start",null);
			}
			else if(item.name == "Tournament")
			{
				// The player added below receives the chosen targetScore in the tournament popup;
				// input here stays disabled until that popup re-enables it on cancel.
				GameManager.instance.subScreenManager.LoadScreen("TournamentScreen");
				GameManager.instance.Game.gameType = GameType.SinglePlayer;
				GameManager.instance.Game.gameSubType = GameSubType.Tournament;
				GameManager.instance.screenManager.DisableInput();
				
				GameManager.instance.Players.Clear();
				AddPlayer addPlayer = new AddPlayer();
				addPlayer.init();
				GameManager.instance.Players.Add(addPlayer);
			}
			else if(item.name == "BackButton")
			{
				clickedItemName = item.name;
				_screenManager.LoadScreen("HomeScreen");
			}
			else if(item.name == "ChangeBallButton")
			{
				// Random.Range with int bounds excludes the upper bound, so any ball index from 0
				// to Count-1 can be picked.
				GameManager.instance.UIballMovement.gameObject.GetComponent<Renderer>().material.mainTexture = GameManager.instance.balls[Random.Range(0,GameManager.instance.balls.Count)].ball3DTexture;
			}
			else if(item.name == "VideoButtonForCoins")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads,string.Empty,VideoAdsCallBack);
			}
		}
	}
	
    void VideoAdsCallBack(eEXTERNAL_REQ_TYPE reqType,string requestedId, string receivedStatus)
    {
    	// Only the status "true" credits coins, and no coin label is refreshed here.
    	if(receivedStatus == "true")
    	{
			//credit 50 coins for every successful add view
			GameManager.instance.Coins +=50;
		}
    }
	public override void OnBackButton (string pString)
	{
		clickedItemName = "BackButton";
		_screenManager.LoadScreen("HomeScreen");
		SoundManager.instance.ClickSound();
	}

	public override void OnExitAnimationCompleted ()
	{
		// Leaving for anything other than HomeScreen removes persistent objects, and also lowers
		// the UI ball when getStatus returns true.
		if(clickedItemName != "BackButton")
		{
			_screenManager.RemoveAllPersistantGameObjects();
			if(GameManager.instance.UIballMovement.getStatus())
			GameManager.instance.UIballMovement.moveBalldown();

		}
			
	}
	void SetImagePositionForTv()
	{
		//Sends the SinglePlayerImage Slightly to the LEFT ,according to ScreenMnager EndPos
		Vector3 screenEndPos = _SinglePlayerImage.GetComponent<MenuItemEntryAnim>()._EndPos;
		// Both the position and the animation end point move, so the entry animation finishes at
		// the shifted spot.
		_SinglePlayerImage.transform.position = new Vector3(screenEndPos.x-0.01f,screenEndPos.y,screenEndPos.z);
		_SinglePlayerImage.GetComponent<MenuItemEntryAnim>()._EndPos = new Vector3(screenEndPos.x-0.01f,screenEndPos.y,screenEndPos.z);
	}
}
