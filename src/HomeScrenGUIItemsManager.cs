using UnityEngine;

public class HomeScrenGUIItemsManager : GUIItemsManager
{
	public  GameObject[]  objectPrefabArray;
	public  GameObject    quitScreenPrefab;
	public  GameObject    dailyBonusIndicator;
	private GameObject    bg;
	
	void Start()
	{
		Init();
		InvokeRepeating("CheckDailyBonusStatus", 0f, 1f);
		// The state string guards against spawning the background again when this screen is
		// re-entered.
		if(_screenManager._PersistantObjectState != "BackGround")
		{
			for(int i = 0; i < objectPrefabArray.Length; i ++)
			{
				// Each prefab keeps its own authored position but is spawned with identity
				// rotation.
				bg = Instantiate(objectPrefabArray[i], objectPrefabArray[i].transform.position, Quaternion.identity);

				_screenManager.AddPersistantObject(bg);
				_screenManager._PersistantObjectState = "BackGround";
			}	
		}
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();
			if(item.name == "Profun")
			{
			}
			else if(item.name == "SinglePlayer")
				_screenManager.LoadScreen("SinglePlayerScreen");
			else if(item.name == "MultiPlayer")
				_screenManager.LoadScreen("MultiPlayerScreen");
			else if(item.name == "Records")
				_screenManager.LoadScreen("RecordScreen");
			else if(item.name == "Setting" || item.name == "Credits")
			{
				// Both go back to the screen userdata names.
				_screenManager.userdata = "HomeScreen";
				_screenManager.LoadScreen(item.name == "Setting" ? "SettingScreen" : "CreditScreen");
			}
			else if(item.name == "Shop")
			{
				// Empty userdata: the shop goes back home, and its unlock popup only gives input back.
				_screenManager.userdata = string.Empty;
				_screenManager.LoadScreen("ShopScreen");
			}
			else if(item.name == "DailyBonus")
			{
				// Re-enabling the handler opens its panel (OnEnable), which disables this screen's input.
				DailyBonusHandler dailyBonus = GameManager.instance._DailyBonusHandler.GetComponent<DailyBonusHandler>();
				dailyBonus.isFromHomePage = true;
				dailyBonus._EventSystem.gameObject.SetActive(true);
				dailyBonus.gameObject.SetActive(false);
				dailyBonus.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Asks whether to quit; Cancel on the dialog gives the input back.
	/// </summary>
	public override void OnBackButton(string pString)
	{
		_screenManager.DisableInput();
		GameObject quitScreen = Instantiate(quitScreenPrefab);
		quitScreen.GetComponent<QuitScreenGUIItemsManager>().AddCallBack(_screenManager.EnableInput);
		SoundManager.instance.ClickSound();
	}

	/// <summary>
	/// Shows the indicator while a bonus can be claimed: a day of the bonus panel reads "Claim".
	/// </summary>
	public void CheckDailyBonusStatus()
	{
		DailyBonusHandler dailyBonus = GameManager.instance._DailyBonusHandler.GetComponent<DailyBonusHandler>();
		dailyBonusIndicator.SetActive(System.Array.Exists(dailyBonus._ButtonText, text => text.text == "Claim"));
	}
	
	public override void OnExitAnimationCompleted()
	{}
	
	public override void OnEntryAnimationCompleted()
	{}
}
