/*
 * Runs the tournament popup opened from the single-player menu. Awake marks achieved tournaments
 * and writes each heading. Choosing challenge N copies tournaments[N-1].targetScore into
 * Players[0] and starts the exit. clickedButton decides what happens after the exit animation:
 * cancel re-enables input on the main screen, and any challenge loads BallSelection. The exit
 * callback set on entry then destroys the popup.
 */
using UnityEngine;

public class TournamentGUIItemsManager : GUIItemsManager {

	public GUIItemText[] tournamentSubHeading;
	public GUIItemImage[] status;
	string clickedButton = string.Empty;
	

	void Awake()
	{
		// status and tournamentSubHeading are indexed by tournament, so each needs at least
		// tournaments.Count entries. Heading example: target 150 and reward 100 give "Score More
		// Than 150 Reward 100 Coins."
		for(int i = 0 ; i < GameManager.instance.tournaments.Count ; i++)
		{
			//Enables/disables the status of tournament
			if(GameManager.instance.tournaments[i].isAchived)
			status[i].gameObject.SetActive(true);
			else
			status[i].gameObject.SetActive(false);
			
			//Sets the Tournament Heading Text 
			tournamentSubHeading[i].GetComponent<GUIText>().text = "Score More Than "+ GameManager.instance.tournaments[i].targetScore+ " Reward " + GameManager.instance.tournaments[i].getReward() + " Coins.";
		}
	}
	void Start () 
	{
		Init();
	}
	#region Base GUItems Manager Funtions
		
		public override void OnBackButton (string pString)
		{
			// Back behaves like CancelButton: the popup exits, then input is restored.
			State = eGUI_ITEMS_MANAGER_STATE.Exiting;
			clickedButton = "CancelButton";
			SoundManager.instance.ClickSound();
		}
		public override void OnSelectedEvent(GUIItem item)
		{
			if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
			{
				SoundManager.instance.ClickSound();
				if(item.name == "CancelButton")
				{
					State = eGUI_ITEMS_MANAGER_STATE.Exiting;
					clickedButton = "CancelButton";
				}
				// Challenge buttons 1 to 5 map onto tournaments 0 to 4. Players[0] must exist, and
				// the single-player menu adds it before opening this screen.
				if(item.name == "Challange1Button")
				{
					State = eGUI_ITEMS_MANAGER_STATE.Exiting;
					clickedButton = item.name;
					GameManager.instance.Players[0].targetScore = GameManager.instance.tournaments[0].targetScore;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Tournament_AmateurEntered_Start",null);
				}
					
				if(item.name == "Challange2Button")
				{
					State = eGUI_ITEMS_MANAGER_STATE.Exiting;
					clickedButton = item.name;
					GameManager.instance.Players[0].targetScore = GameManager.instance.tournaments[1].targetScore;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Tournament_NoviceEntered_Start",null);
				}
					
				if(item.name == "Challange3Button")
				{
					State = eGUI_ITEMS_MANAGER_STATE.Exiting;
					clickedButton = item.name;
					GameManager.instance.Players[0].targetScore = GameManager.instance.tournaments[2].targetScore;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Tournament_IntermediateEntered_Start",null);
				}
					
				if(item.name == "Challange4Button")
				{
					State = eGUI_ITEMS_MANAGER_STATE.Exiting;
					clickedButton = item.name;
					GameManager.instance.Players[0].targetScore = GameManager.instance.tournaments[3].targetScore;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Tournament_AdvancedEntered_Start",null);
				}
					
				if(item.name == "Challange5Button")
				{
					State = eGUI_ITEMS_MANAGER_STATE.Exiting;
					clickedButton = item.name;
					GameManager.instance.Players[0].targetScore = GameManager.instance.tournaments[4].targetScore;
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Tournament_ExpertEntered_Start",null);
				}
					
			}
		}
		public override void OnEntryAnimationCompleted()
		{
			// Registered on entry so that completing the exit destroys this object.
			onExitCompleteCallBack = managerExitCallBack;

		}
		public override void OnExitAnimationCompleted ()
		{
			// Input on the main screen manager was disabled when this popup opened, and cancelling
			// turns it back on.
			if(clickedButton == "CancelButton")
			GameManager.instance.screenManager.EnableInput();
			else
			{
				GameManager.instance.screenManager.LoadScreen("BallSelection");//load the screen from the screenmanager
			}
		}
		 void managerExitCallBack()
		{
			Destroy(gameObject);//Destroy the manager itself
		}
#endregion
}
