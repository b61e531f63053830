/*
 * Handles the multiplayer menu: each button picks a mode, sets the game type on GameManager and
 * either loads the ball selection screen or starts a Wi-Fi or Bluetooth connection. Clicks count
 * only while the base manager state is Settled. clickedItemName records a back action so that
 * OnExitAnimationCompleted can tell leaving for the home screen from entering a game, and it
 * clears persistent objects and lowers the menu ball only in the second case.
 */
using UnityEngine;

public class MultiPlayerGUIItemsManager : GUIItemsManager
{
	/// <summary>
	/// Set only by the back paths; any other value means the exit leads into a game mode.
	/// </summary>
	private string clickedItemName = string.Empty;

	private void Awake()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "MultiPlayer", null);
	}

	private void Start()
	{
		Init();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();
			if (item.name == "CashPlay")
			{
				return;
			}
			if (item.name == "OnDevice")
			{
				_screenManager.LoadScreen("BallSelectionSinglePlayer");
				GameManager.instance.Game.gameType = GameType.MultiPlayer;
				GameManager.instance.Game.gameSubType = GameSubType.OnDevice;
				// The list is cleared first so exactly two fresh AddPlayer entries, each
				// initialised, exist for an on-device match.
				GameManager.instance.Players.Clear();
				AddPlayer addPlayer = new AddPlayer();
				addPlayer.init();
				GameManager.instance.Players.Add(addPlayer);
				AddPlayer addPlayer2 = new AddPlayer();
				addPlayer2.init();
				GameManager.instance.Players.Add(addPlayer2);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Multiplayer_2PlayerEntered_Start", null);
			}
			else if (item.name == "Wi-Fi")
			{
				GameManager.instance.Game.gameType = GameType.MultiPlayer;
				GameManager.instance.Game.gameSubType = GameSubType.WiFi;
				// ConnectionResponse on GameManager receives the result; this screen does not
				// change after sending.
				MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.StartMultiPlayerWIFI, string.Empty, GameManager.instance.ConnectionResponse);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Multiplayer_WiFiEntered_Start", null);
			}
			else if (item.name == "Bluetooth")
			{
				GameManager.instance.Game.gameType = GameType.MultiPlayer;
				GameManager.instance.Game.gameSubType = GameSubType.BlueTooth;
				MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.StartMultiPlayerBT, string.Empty, GameManager.instance.ConnectionResponse);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Multiplayer_BluetoothEntered_Start", null);
			}
			else if (item.name == "BackButton")
			{
				_screenManager.LoadScreen("HomeScreen");
				clickedItemName = item.name;
			}
			else if (item.name == "ChangeBallButton")
			{
				// Random.Range with int bounds excludes the maximum, so the index runs from 0 to
				// Count - 1.
				GameManager.instance.UIballMovement.GetComponent<Renderer>().material.mainTexture = GameManager.instance.balls[Random.Range(0, GameManager.instance.balls.Count)].ball3DTexture;
			}
			else if (item.name == "VideoButtonForCoins")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, VideoAdsCallBack);
			}
		}
	}

	private void VideoAdsCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		// Only the exact string "true" grants the 50 coins; any other status gives nothing.
		if (receivedStatus == "true")
		{
			GameManager.instance.Coins = GameManager.instance.Coins + 50;
		}
	}

	public override void OnBackButton(string pString)
	{
		_screenManager.LoadScreen("HomeScreen");
		clickedItemName = "BackButton";
		SoundManager.instance.ClickSound();
	}

	public override void OnExitAnimationCompleted()
	{
		// Back keeps persistent objects and the ball for the home screen; other exits clear them
		// and move the ball down if getStatus reports true.
		if (clickedItemName != "BackButton")
		{
			_screenManager.RemoveAllPersistantGameObjects();
			if (GameManager.instance.UIballMovement.getStatus())
			{
				GameManager.instance.UIballMovement.moveBalldown();
			}
		}
	}
}
