/*
 * Runs the credits screen. It reports a Credits screen view on wake and initialises the base item
 * manager on start. It returns to whichever of three screens is named in the screen manager's
 * userdata when the cancel button or back is used. Both exit paths then set userdata to empty and
 * remove persistent game objects, even when userdata names none of the three screens and no screen
 * is loaded.
 */
using UnityEngine;

public class CreditGUIItemsManager : GUIItemsManager 
{
	private void Awake()
	{
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen, "Credits", null);
    }

	private void Start()
	{
		Init();
		print ("Credits = " + transform.name);
	}

	public override void OnSelectedEvent (GUIItem item) 
	{
		// Clicks count only once the manager is Settled, so taps during a transition do nothing;
		// OnBackButton has no such check and acts in any state.
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
            SoundManager.instance.ClickSound();
            if (item.name == "CancelButton")
            {
                if (_screenManager.userdata == "Pause4SinglePlayerScreen")
				{
					_screenManager.LoadScreen ("Pause4SinglePlayerScreen");
				}
				else if (_screenManager.userdata == "Pause4MultiplayerScreen")
				{
					_screenManager.LoadScreen ("Pause4MultiplayerScreen");
				}
                else if (_screenManager.userdata == "HomeScreen")
                {
                    _screenManager.LoadScreen("HomeScreen");
                }
				_screenManager.userdata = string.Empty;
				_screenManager.RemoveAllPersistantGameObjects ();
			}
		}
	}

    public override void OnBackButton(string pString)
    {
        if (_screenManager.userdata == "Pause4SinglePlayerScreen")
        {
            _screenManager.LoadScreen("Pause4SinglePlayerScreen");
        }
        else if (_screenManager.userdata == "Pause4MultiplayerScreen")
        {
            _screenManager.LoadScreen("Pause4MultiplayerScreen");
        }
        else if (_screenManager.userdata == "HomeScreen")
        {
            _screenManager.LoadScreen("HomeScreen");
        }
        _screenManager.userdata = string.Empty;
        _screenManager.RemoveAllPersistantGameObjects();
        SoundManager.instance.ClickSound();
    }


    public override void OnEntryAnimationCompleted()
    {
        GameManager.instance.OnBannerAds(true,false);
    }
}
