/*
 * Runs a pop-up screen whose behaviour depends on screenType. In Start, an object named
 * "DropDownScreen" removes itself when the stored "isAdsActivated" value is "1". Otherwise Start
 * clears the throw type, calls Init, and fills in text: a random tip, or the second player's short
 * name, frame, latest shot scores and total. When the entry animation finishes the state always
 * moves to Exiting. When the exit animation finishes, AlwaysAnimate goes back to Enter with a new
 * tip, and the other types re-enable input or resume the game.
 */
using UnityEngine;

public class PopUpGUIItemManager : GUIItemsManager {

	public enum ScreenType
	{
		AlwaysAnimate,
		OneTime,
		OtherPlayerScore,
		purchaseSuccessful,
		InsufficientCoins,
		Recording,
		None
	}

	public ScreenType screenType;
	public GUIItemText displayText;
	public GUIItemText frameNumber;
	public GUIItemText[] shots;
	public GUIItemText TotalScore;

	void Awake() {
		
	}
	
	// Use this for initialization
	void Start () {
		// DestroyImmediate followed by return keeps the rest of Start from running on the removed
		// object.
		if (gameObject.name.Equals ("DropDownScreen") && EventManager.instance.DataStorage ("isAdsActivated", string.Empty, true) == "1") {
												DestroyImmediate (gameObject);
												return;
										} 
		/// keep execution order of the line - before Init()
		GameManager.instance._ThrowType = eThrowType.None;
		Init ();
		int i= 0;
		switch (screenType) {
		case ScreenType.AlwaysAnimate:
			if (displayText != null) {
				displayText.GetComponent<GUIText> ().text = GameManager.instance.tips [ UnityEngine.Random.Range(0, GameManager.instance.tips.Count)];
			}
			break;
		case ScreenType.OtherPlayerScore:
			string playerName  = GameManager.instance.Players[1].playerName;
			int frame = GameManager.instance.Players [1].frame;
			
			if (playerName.Length > 0)
			{
				// The name is cut to at most three characters, e.g. "Player" becomes "Pla" and
				// "Al" stays "Al".
				displayText.GetComponent<GUIText>().text = GameManager.instance.Players[1].playerName.Substring(0, playerName.Length >= 3 ? 3 : playerName.Length);
			}
			// Shot number 0 shows the frame before the stored one (frame 4 shows "3"), 1 and 2
			// show it unchanged, and any other value leaves the text as it was.
			switch (GameManager.instance.Players [1].shotNumber)
			{
			case 0:
				frameNumber.GetComponent<GUIText>().text = (frame - 1 ) + "";
				break;
			case 1:
				frameNumber.GetComponent<GUIText>().text = frame + "";
				break;
			case 2:
				frameNumber.GetComponent<GUIText>().text = frame + "";
				break;
			}
			
			if (shots.Length > 0)
			{
				// Writes the latest frame's shotScoreToDisplay into shots by index, so shots needs
				// at least as many entries as that list.
				for (i = 0; i < GameManager.instance.Players[1].frames[GameManager.instance.Players[1].frames.Count -1].shotScoreToDisplay.Count; i++)
				{
					
					shots[i].GetComponent<GUIText>().text = GameManager.instance.Players[1].frames[GameManager.instance.Players[1].frames.Count -1].shotScoreToDisplay[i];
				}
			}
			
			if (GameManager.instance.Players[1].finalTotalScoreList.Count > 0)
			{
				// Only the last entry of finalTotalScoreList, the most recent total, is shown.
				i = GameManager.instance.Players[1].finalTotalScoreList.Count -1;
				TotalScore.GetComponent<GUIText>().text = GameManager.instance.Players[1].finalTotalScoreList[i];
			}
			
			break;
		}
		// This check depends on the object's name rather than screenType, and it gives every child
		// text the current player's name followed by " Turn".
		if(gameObject.name == "NextPlayerScreen") {
			GUIItemText[] gui = transform.GetComponentsInChildren<GUIItemText>();
			foreach (GUIItemText obj in gui)
			{
		
				obj.GetComponent<GUIText>().text = GameManager.instance.CurrentPlayer.playerName +" Turn";
			}
		}
	
	}
	

	public override void OnEntryAnimationCompleted ()
	{
		// Every type except AlwaysAnimate and None registers managerExitCallBack, which destroys
		// this object, as its exit-complete callback.
		switch (screenType) {
		case ScreenType.AlwaysAnimate:
			break;
		case ScreenType.OneTime:
			onExitCompleteCallBack = managerExitCallBack;
			break;
		case ScreenType.OtherPlayerScore:
			onExitCompleteCallBack = managerExitCallBack;
			break;
		case ScreenType.purchaseSuccessful:
			onExitCompleteCallBack = managerExitCallBack;
			break;
		case ScreenType.InsufficientCoins:
			onExitCompleteCallBack = managerExitCallBack;
			break;
		case ScreenType.Recording:
			onExitCompleteCallBack = managerExitCallBack;
			break;
		}
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
	}
	
	public override void OnExitAnimationCompleted ()
	{
		switch (screenType) {
		case ScreenType.AlwaysAnimate:

			// Returning to Enter after each exit, with a fresh random tip, is what keeps
			// AlwaysAnimate showing again instead of finishing once.
			State = eGUI_ITEMS_MANAGER_STATE.Enter;
			if (displayText != null)
			{
				displayText.GetComponent<GUIText>().text = GameManager.instance.tips [ UnityEngine.Random.Range(0, GameManager.instance.tips.Count)];
			}
			break;
		case ScreenType.OneTime:
			break;
		case ScreenType.purchaseSuccessful:
			// purchaseSuccessful re-enables the sub-screen manager, while InsufficientCoins and
			// Recording re-enable the main screen manager.
			GameManager.instance.subScreenManager.EnableInput();
			break;
		case ScreenType.InsufficientCoins:
			GameManager.instance.screenManager.EnableInput();
			break;
		case ScreenType.Recording:
			GameManager.instance.screenManager.EnableInput();
			EventManager.instance.GameResumeTrigger();
			break;

		}
		
	}
	
	void managerExitCallBack ()
	{
		Destroy (gameObject);
	}
	
	
}
