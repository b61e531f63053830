/*
 * Drives the records screen. It shows one trophy at a time, stepping through the trophies array
 * with the left and right arrows, and picks a lock image and help text by whether the matching
 * GameManager tournament is achieved. Awake resets the index to 0 and draws the first trophy
 * before Start runs Init, hides the left arrow and adjusts the social buttons by build type.
 * Clicks arrive in OnSelectedEvent, which also opens achievements, global scores and the local
 * records sub-screen, each with an analytics event.
 */
using UnityEngine;

public class RecordGUIItemsManager : GUIItemsManager
{
	
	public GUIItemImage achievedImage;
	public GUIItemImage[] trophies;
	public GUIItemButton rightArrowButton;
	public GUIItemButton leftArrowButton;
	public GUIItemButton acheimentButton;
	public GUIItemImage acheimentBG;
	public GUIItemButton globalScoreButton;
	public GUIItemImage globalScoreBG;
	public Texture2D[] lockState;
	/// <summary>
	/// Index into trophies of the one on screen; the arrow handlers keep it within
	/// 0..trophies.Length-1.
	/// </summary>
	int displayTophyIndex = 0;
	public GUIItemImage helpTextBGImage;
	public GUIItemText[] helpText;
	
	void Awake()
	{
		displayTophyIndex = 0;
		ShowTrophy();
		GameManager.instance.OnBannerAds(true,true);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Records",null);
	}
	
	void Start () {
		Init();
		// Awake has just set the index to 0, so the left arrow always starts hidden; the right
		// arrow stays visible even with a single trophy.
		if(displayTophyIndex <= 0)
		{
			displayTophyIndex = 0;
			leftArrowButton.gameObject.SetActive(false);
		}
		
		// The global score button's idle texture becomes its disabled-state texture, and hover and
		// selected become its locked-state texture; the line after applies the new idle texture to
		// what is displayed.
		globalScoreButton._texNormalState = globalScoreButton._texDisabledState;
		globalScoreButton._texHoverState = globalScoreButton._texLockedState;
		globalScoreButton._texSelectedState = globalScoreButton._texLockedState;
		globalScoreButton.GetComponent<GUITexture>().texture = globalScoreButton._texNormalState;
		acheimentButton.gameObject.SetActive(true);
		acheimentBG.gameObject.SetActive(true);
		switch(ExternalInterfaceHandler.Instance.BuildType)
		{
		case eEXTERNAL_Build_Type.Free:
		break;
		case eEXTERNAL_Build_Type.Premium:
		break;
		// Custom, CustomWithQuit and CustomWithIAP builds hide the achievement and global score
		// buttons with their backgrounds; the other listed build types leave them active.
		case eEXTERNAL_Build_Type.Custom:
			acheimentButton.gameObject.SetActive(false);
			acheimentBG.gameObject.SetActive(false);
			globalScoreButton.gameObject.SetActive(false);
			globalScoreBG.gameObject.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.CustomWithQuit:
			acheimentButton.gameObject.SetActive(false);
			acheimentBG.gameObject.SetActive(false);
			globalScoreButton.gameObject.SetActive(false);
			globalScoreBG.gameObject.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.CustomWithIAP:
			acheimentButton.gameObject.SetActive(false);
			acheimentBG.gameObject.SetActive(false);
			globalScoreButton.gameObject.SetActive(false);
			globalScoreBG.gameObject.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.FreeWithOutIAP:
		break;
		case eEXTERNAL_Build_Type.FreeWithAlphonso:
		break;
		}
	}
	
	public override void OnBackButton(string pString)
	{	_screenManager.LoadScreen("HomeScreen");	SoundManager.instance.ClickSound();}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();
			// A null item is handled like back and returns to HomeScreen.
			if(item == null)
			{
				_screenManager.LoadScreen("HomeScreen");	
				return;
			}
			if(item.name == "AchievementButton")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Achievement,string.Empty,null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_Achievements",null);
			}
			if(item.name == "GlobalScoreButton")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score,string.Empty,null);
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_LeaderBoard_GameCentre",null);
			}
			
			if(item.name == "LocalScoreButton")
			{	
				GameManager.instance.subScreenManager.LoadScreen("LocalRecordScreen");
			    // The local records screen loads into the sub-screen manager while input on this
			    // screen's manager is switched off.
			    _screenManager.DisableInput();
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Social_LeaderBoard_Local",null);
			}
			
			if(item.name == "RightButton")
			{
				displayTophyIndex++;
				// Example with 3 trophies: from index 1 a click gives 2, which reaches Length-1,
				// so the index stays 2 and the right arrow hides. The left arrow is shown again
				// because a step right always leaves a trophy to the left.
				if(displayTophyIndex >= (trophies.Length - 1))
				{
					displayTophyIndex = (trophies.Length - 1);
					rightArrowButton.gameObject.SetActive(false);
				}
			    leftArrowButton.gameObject.SetActive(true);
				ShowTrophy();
			}
			
			if(item.name == "LeftButton")
			{
				displayTophyIndex--;
				// Stepping left clamps at 0 and hides the left arrow there; the right arrow is
				// shown again since a trophy now lies to the right.
				if(displayTophyIndex <= 0)
				{
					displayTophyIndex = 0;
					leftArrowButton.gameObject.SetActive(false);
				}
				rightArrowButton.gameObject.SetActive(true);
				ShowTrophy();
			}
			
			if(item.name == "BackButton")
			{
				_screenManager.LoadScreen("HomeScreen");
			}
		}
	}
	
	//================================================================================ 
	//															Trophy Display Update
	//================================================================================
	void ShowTrophy()
	{
		// Activates only trophies[displayTophyIndex] and deactivates the rest. tournaments is
		// indexed in step with trophies, lockState needs two textures (1 when achieved, 0 when
		// not) and helpText needs two entries; achieved hides the help text and its background,
		// not achieved shows them.
		for(int i=0;i<trophies.Length;i++)
		{
			if(i == displayTophyIndex)
			{
				trophies[i].gameObject.SetActive(true);
				if(GameManager.instance.tournaments[i].isAchived == true)
				{
					achievedImage.GetComponent<GUITexture>().texture = lockState[1];
					helpText[0].gameObject.SetActive(false);
					helpText[1].gameObject.SetActive(false);
					helpTextBGImage.gameObject.SetActive(false);
				}
				else
				{
					achievedImage.GetComponent<GUITexture>().texture = lockState[0];	
					helpText[0].gameObject.SetActive(true);
					helpText[1].gameObject.SetActive(true);
					helpTextBGImage.gameObject.SetActive(true);
				}
			}
			else
			trophies[i].gameObject.SetActive(false);
		}
	}	
}
