using System;
using UnityEngine;

/// <summary>
/// This class communicates with the native Android BT/WIFI functionality implemented in Java.
/// </summary>
public class MultiplayerCommunicator : MonoBehaviour  {

	public delegate void ReceivedCallBack(string result);

	public ReceivedCallBack OnCallBack;

	/// <summary>
	/// The Java class is looked up once, when this type is first used.
	/// </summary>
	public static AndroidJavaClass javaClass = new AndroidJavaClass("com.galrirel.unityandroid.JarClass");
	
	//Current Activity
	public static AndroidJavaObject getCurrentActivity(){
		// Each call fetches the current Android activity again, and it is passed to every native
		// call.
		AndroidJavaClass jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	public static void _StartMultiPlayer(int GameType){
		javaClass.CallStatic("startMultiPlayer", GameType, getCurrentActivity());
	}

	/// <summary>
	/// Sends current player's name to the second player's device
	/// </summary>
	/// <param name="GameType">Bluetooth or WiFi proximity</param>
	public static void _SendCurrentPlayerName(int GameType, String name){
		javaClass.CallStatic("sendCurrentPlayerName",GameType, name, getCurrentActivity());
	}

	/// <summary>
	/// Sends current player's shot score to the second player's device
	/// </summary>
	/// <param name="GameType">Bluetooth or WiFi proximity</param>
	public static void _SendShotScore(int GameType, int score){
		javaClass.CallStatic("sendShotScore", GameType, score, getCurrentActivity());
	}

	/// <summary>
	/// notifies the other player that the game has been quit by the current player
	/// </summary>
	/// <param name="GameType">Bluetooth or WiFi proximity</param>
	public static void _QuitGameSession(int GameType, string heading, string msg){
		javaClass.CallStatic("quitGameSession", GameType, heading, msg, getCurrentActivity());
	}
	
	private static MultiplayerCommunicator mInstance = null;
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Sends the request.
	/// </summary>
	/// <param name="eRequestType">E request type.</param>
	/// <param name="pStrData">P S.</param>
	/// <param name="pCallback">P callback.</param>
	public virtual void SendRequest(eMULTIPLAYER_REQ_TYPE eRequestType = eMULTIPLAYER_REQ_TYPE.StartMultiPlayerWIFI, string pStrData = "", ReceivedCallBack pCallback = null) {

		// A call with no arguments starts a WiFi session.
		Debug.Log(".....Multiplyer Mode...." + eRequestType);

		// A null callback leaves any earlier pending callback in place.
		if (pCallback != null) {
			OnCallBack = pCallback;
		}

		switch (eRequestType) {
			// The native side takes 1 for WiFi and 2 for Bluetooth.
			case eMULTIPLAYER_REQ_TYPE.StartMultiPlayerWIFI:
				_StartMultiPlayer(1);
				break;
			case eMULTIPLAYER_REQ_TYPE.StartMultiPlayerBT:
				_StartMultiPlayer(2);
				break;
			case eMULTIPLAYER_REQ_TYPE.SendCurrentPlayerName:
				// If the sub type is neither WiFi nor Bluetooth, nothing is sent.
				if(GameManager.instance.Game.gameSubType == GameSubType.WiFi) {
					_SendCurrentPlayerName(1, pStrData);
				}
				else if(GameManager.instance.Game.gameSubType == GameSubType.BlueTooth) {
					_SendCurrentPlayerName(2, pStrData);
				}
				break;
			case eMULTIPLAYER_REQ_TYPE.SendShotScore:
				if(GameManager.instance.Game.gameSubType == GameSubType.WiFi) {
					// pStrData must be a whole number here, or int.Parse throws.
					_SendShotScore(1, int.Parse(pStrData));
				}
				else if(GameManager.instance.Game.gameSubType == GameSubType.BlueTooth) {
					_SendShotScore(2, int.Parse(pStrData));
				}
				break;
			case eMULTIPLAYER_REQ_TYPE.QuitGameSession:
				// pStrData is read as "heading_message"; without an underscore, parts[1] throws.
				// Any text after a second underscore is dropped.
				string[] parts = pStrData.Split('_');
				if(GameManager.instance.Game.gameSubType == GameSubType.WiFi) {
					_QuitGameSession(1, parts[0], parts[1]);
				}
				else if(GameManager.instance.Game.gameSubType == GameSubType.BlueTooth) {
					_QuitGameSession(2, parts[0], parts[1]);
				}
				break;
			default:
				break;
			}
	}

	public static MultiplayerCommunicator Instance
	{
		get{
			// The object is created on first access and kept across scene loads.
			if (mInstance == null) {
				GameObject gameObject = new GameObject();
				gameObject.name = "MultiplayerCommunicator";
				DontDestroyOnLoad(gameObject);
				mInstance = gameObject.AddComponent<MultiplayerCommunicator>();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// Handle any Connection Lost events
	/// </summary>
	public virtual void ConnectionLost(string status){
		// Game data is reset and the game paused before the UI camera is set.
		GameManager.instance.ResetData ();
		EventManager.instance.GamePauseTrigger ();
		GameManager.instance.SetUICamera (type: CameraMovementType.elliptical, 
			isSmoothRequired: true);
		// Only CashPlay stays on the current screen; every other type goes back to HomeScreen.
		switch (GameManager.instance.Game.gameSubType) {
			case GameSubType.CashPlay:
				break;
			default:
				GameManager.instance.screenManager.LoadScreen ("HomeScreen");
				break;
		}
	}

	/// <summary>
	/// Receives data from the other player
	/// </summary>
	public virtual void DataReceiver(string data){
		Debug.Log ("Received Data: Data received "+ data);

		int score;
		// Only whole numbers from 0 to 10 count as a shot; anything else is ignored.
		if (!int.TryParse(data, out score) || score < 0 || score > 10) {
			return;
		}

		// Players[1] is the remote player, and its frame number starts at 1.
		int index = GameManager.instance.Players[1].frame;
		// A frame is added only when the list is shorter than the frame number. This works only if
		// frames fall short by at most one.
		if (GameManager.instance.Players[1].frames.Count < index) {
			FrameManager frame = new FrameManager();
			frame.state = FrameState.None;
			GameManager.instance.Players[1].frames.Add(frame);
		}
		GameManager.instance.Players[1].frames[index-1].shotScore.Add(score);
		GameManager.instance.Players[1].shotNumber++;
		
		GameManager.instance.UpdateScore(GameManager.instance.Players[1], false);
		
		if (GameManager.instance.OnreceiveUpdateScore != null) {
			GameManager.instance.OnreceiveUpdateScore.Invoke();
		}
	}

	/// <summary>
	/// Receives the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void Receiver(string data) {
		if (OnCallBack != null) {
			OnCallBack (data);
			// The callback fires once and is then cleared, so each request gets a single reply.
			OnCallBack = null;
		}
	}
	
	/// <summary>
	/// Receives the name.
	/// </summary>
	/// <param name="name">Name.</param>
	public virtual void NameReceiver(string name){
		// The name is dropped when no second player exists yet.
		if (GameManager.instance.Players.Count > 1) {
			GameManager.instance.Players[1].playerName = name;
		}
	}
}
