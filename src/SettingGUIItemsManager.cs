/*
 * Runs the settings screen. Start calls Init, then CustomStatus shows or hides the rate-app and
 * privacy items by build type, mic controls are set up only in FreeWithAlphonso builds, and the
 * recorder and reflection buttons take their textures from saved state. OnSelectedEvent dispatches
 * clicks by GameObject name, so renaming the reflection button changes which branch its next click
 * reaches. Mic changes are requests whose callback redraws from IsMicOn, and a successful rate
 * request grants coins and hides that option.
 */
using UnityEngine;

/// <summary>
/// Settings screen. Reflection state is saved in PlayerPrefs under "RelectionButton" (the button)
/// and "isSurfaceReflectionActive" (the lane, read at start), and recorder state through
/// EventManager under "Recorder". Each toggle rewrites its button textures to match
/// the saved state.
/// </summary>
public class SettingGUIItemsManager : GUIItemsManager
{
	public GUIItemImage recorderImage;
	public GUIItemImage RateAppBG;
	public GUIItemButton recorderButton;
	public GUIItemButton reflectionbutton;
	
    public GUIItemButton RateAppButton;
	public GUIItemText recorderText;
	public Transform fxSlider;
	public Transform musicSlider;
	public HorozontalSlider _music;
	public HorozontalSlider sfx;
	public Texture2D[] reflectiontexture;
	
	[SerializeField] GameObject _GoMicON,_GoMicOFF,_Gomictext,_ReflectionBG;
	
	[SerializeField] GameObject OptoutButton;
	[SerializeField] GameObject Opttext;
	[SerializeField] GameObject optinfo;
	
	[SerializeField]
	GameObject RateAppBg,PrivacyPolicy,PrivacyPolicyText;
	
	private void Awake()
	{
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Settng",null);
	}
	
	private void Start()
	{
		Init();
		
		CustomStatus();
		
		// CheckRateApp runs after CustomStatus so a stored rating can hide the rate-app button
		// that the build type just showed.
		CheckRateApp();
		// Outside FreeWithAlphonso builds the mic buttons and opt-out items are hidden and
		// SetMicStatus never runs, so neither mic button is shown.
		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso)
		{
			SetMicStatus();
		}
		else
		{
			_GoMicOFF.SetActive(false);
			_GoMicON.SetActive(false);
			OptoutButton.SetActive(false);
			Opttext.SetActive(false);
			optinfo.SetActive(false);	
		}
		if(recorderButton != null)
		{
			// Without recording support the recorder items are hidden, but the texture setup below
			// still runs on the hidden button.
			if(EveryPlayHandler.Instance.IsVideoRecordingSupport == false)
			{
					recorderImage.gameObject.SetActive(false);
					recorderButton.gameObject.SetActive(false);
					recorderText.gameObject.SetActive(false);
					print("......../");
			}
		// Called with true, DataStorage's result is read here as the recorder flag, 0 meaning off;
		// the calls with false elsewhere store it. Off shows the disabled-state texture and on the
		// locked-state texture, with normal and selected states overwritten so each state shows
		// the same image.
		if(EventManager.instance.DataStorage("Recorder",0, true) == 0)
		{
			recorderButton.GetComponent<GUITexture>().texture = recorderButton._texDisabledState;
				recorderButton._texSelectedState = recorderButton._texDisabledState;
				recorderButton._texNormalState = recorderButton._texDisabledState;
		}
		else
		{
				recorderButton.GetComponent<GUITexture>().texture = recorderButton._texLockedState;
				recorderButton._texSelectedState = recorderButton._texLockedState;
				recorderButton._texNormalState = recorderButton._texLockedState;
		}
		}
		SetReflectionStatus();
	}
	
	/// <summary>
	/// Rate-app is shown for Free, Premium, FreeWithOutIAP and FreeWithAlphonso and hidden for the
	/// three Custom types. Only FreeWithAlphonso leaves PrivacyPolicy and its text as placed in the
	/// scene; the other listed builds hide them. A build type not listed changes nothing.
	/// </summary>
	void CustomStatus()
	{
		switch(ExternalInterfaceHandler.Instance.BuildType)
		{
		case eEXTERNAL_Build_Type.Free:
			RateAppButton.gameObject.SetActive(true);
			RateAppBg.SetActive(true);
			PrivacyPolicy.SetActive(false);
			PrivacyPolicyText.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.Premium:
			RateAppButton.gameObject.SetActive(true);
			RateAppBg.SetActive(true);
			PrivacyPolicy.SetActive(false);
			PrivacyPolicyText.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.Custom:
			RateAppButton.gameObject.SetActive(false);
			RateAppBg.SetActive(false);
			PrivacyPolicy.SetActive(false);
			PrivacyPolicyText.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.CustomWithQuit:
			RateAppButton.gameObject.SetActive(false);
			RateAppBg.SetActive(false);
			PrivacyPolicy.SetActive(false);
			PrivacyPolicyText.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.CustomWithIAP:
			RateAppButton.gameObject.SetActive(false);
			RateAppBg.SetActive(false);
			PrivacyPolicy.SetActive(false);
			PrivacyPolicyText.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.FreeWithOutIAP:
			RateAppButton.gameObject.SetActive(true);
			RateAppBg.SetActive(true);
			PrivacyPolicy.SetActive(false);
			PrivacyPolicyText.SetActive(false);
		break;
		case eEXTERNAL_Build_Type.FreeWithAlphonso:
			RateAppButton.gameObject.SetActive(true);
			RateAppBg.SetActive(true);
		break;
		}
	}
	
	void SetReflectionStatus()
	{
		// Without a saved key the button keeps its scene name and textures.
		if(PlayerPrefs.HasKey("RelectionButton"))
		{
			// The saved string becomes the button's GameObject name, which OnSelectedEvent matches
			// on. The name RefOnOffButtonOn uses textures 0 and 1 for normal and selected; any
			// other name uses 2 and 3, so reflectiontexture needs four entries.
			reflectionbutton.gameObject.name = PlayerPrefs.GetString("RelectionButton");
			if(reflectionbutton.gameObject.name == "RefOnOffButtonOn")
			{
				reflectionbutton.GetComponent<GUITexture>().texture = reflectiontexture[0];
				reflectionbutton.GetComponent<GUIItemButton>()._texNormalState = reflectiontexture[0];
			    reflectionbutton.GetComponent<GUIItemButton>()._texSelectedState = reflectiontexture[1];
			    reflectionbutton.GetComponent<GUIItemButton>()._OnCurrentButtonSelection = reflectiontexture[1];
			}
			else
			{
				reflectionbutton.GetComponent<GUITexture>().texture = reflectiontexture[2];
				reflectionbutton.GetComponent<GUIItemButton>()._texNormalState = reflectiontexture[2];
			    reflectionbutton.GetComponent<GUIItemButton>()._texSelectedState = reflectiontexture[3];
			    reflectionbutton.GetComponent<GUIItemButton>()._OnCurrentButtonSelection = reflectiontexture[3];
			}
		}
	}
	
	void SetMicStatus()
	{
		// IsMicOn true shows the _GoMicOFF object and hides _GoMicON, and the reverse when false,
		// so exactly one mic button is visible.
		if(ExternalInterfaceHandler.Instance.IsMicOn == true)
		{
			_GoMicOFF.SetActive(true);
			_GoMicON.SetActive(false);
		}
		else
		{
			_GoMicOFF.SetActive(false);
			_GoMicON.SetActive(true);
		}
	}
	
	/// <summary>
	/// Ignores its arguments and re-reads IsMicOn, so the buttons follow whatever state the
	/// external side reports.
	/// </summary>
	void MicCallBack(eEXTERNAL_REQ_TYPE pReqType, string pData, string pResponse)
	{
		SetMicStatus();
	}
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();
			if(item.name == "MicBtnOn")
			{
				// MicBtnOn sends "1" and MicBtnOff sends "0"; the buttons are redrawn only when
				// MicCallBack runs, not here.
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"1",MicCallBack);
			}
			else if(item.name == "MicBtnOff")
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus,"0",MicCallBack);
			}
			else if(item.name == "CancelButton")
			{
				// Only the three screen names in userdata lead to a load; any other value loads
				// nothing, yet userdata is cleared and persistent objects removed either way.
				if(_screenManager.userdata == "Pause4SinglePlayerScreen")
	  			{
					_screenManager.LoadScreen("Pause4SinglePlayerScreen");	
	  			}	
				else if(_screenManager.userdata == "Pause4MultiplayerScreen")
		    	{
					_screenManager.LoadScreen("Pause4MultiplayerScreen");	
		    	}
				else if(_screenManager.userdata == "HomeScreen")
				{
					_screenManager.LoadScreen("HomeScreen");	
				}
				_screenManager.userdata = string.Empty;
				_screenManager.RemoveAllPersistantGameObjects();
			}
			else if(item.name == "RefOnOffButtonOff")
			{
				// Trace: clicking the button named RefOnOffButtonOff calls
				// UpdateReflection(false), stores that name in isSurfaceReflectionActive and saves
				// RefOnOffButtonOn for the button. SetReflectionStatus then renames the button, so
				// the next click takes the branch below and calls UpdateReflection(true).
				GameManager.instance.isSurfaceReflectionActive = item.name;
				GameManager.instance.UpdateReflection(false);
				EventManager.instance.DataStorage("isSurfaceReflectionActive", GameManager.instance.isSurfaceReflectionActive, false);
				PlayerPrefs.SetString("RelectionButton", "RefOnOffButtonOn");
				SetReflectionStatus();
			}
			else if(item.name == "RefOnOffButtonOn")
			{
				GameManager.instance.isSurfaceReflectionActive = item.name;
				GameManager.instance.UpdateReflection(true);
				EventManager.instance.DataStorage("isSurfaceReflectionActive", GameManager.instance.isSurfaceReflectionActive, false);
				PlayerPrefs.SetString("RelectionButton", "RefOnOffButtonOff");
				SetReflectionStatus();
			}
			else if(item.name == "RecOnOffButton")
		  {
		  	if(recorderButton == null)
				return;
			// Turning the recorder on opens RecorderConfirmationScreen on the sub-sub-screen
			// manager with this screen's input disabled, and nothing is stored yet;
			// ActivateRecorder stores 1 and applies the locked texture. Turning it off is
			// immediate and stores 0.
			if(EventManager.instance.DataStorage("Recorder",0,true) == 0)
			{
				_screenManager.DisableInput();
	  		    GameManager.instance.subSubScreenManager.LoadScreen("RecorderConfirmationScreen");
			}
		  	else
		  	{	
				recorderButton.GetComponent<GUITexture>().texture = recorderButton._texDisabledState;
				recorderButton._texSelectedState = recorderButton._texDisabledState;
				recorderButton._texNormalState = recorderButton._texDisabledState;
				EventManager.instance.DataStorage("Recorder",0,false);
		  	}
			
		  }
			else if(item.name == "RateApp")
		  {
		  	ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.DirectRateApplication,string.Empty,RateApplication);
		  }
		  else if(item.name == "PrivacyPolicy")
		  {
			  Application.OpenURL("http://studio.example/privacy-policy/");
		  }
		}		
	}	
   /// <summary>
   /// Same routing as CancelButton in OnSelectedEvent, and it plays its own click sound because it
   /// does not go through that handler.
   /// </summary>
   public override void OnBackButton(string pString)
	{
	  if(_screenManager.userdata == "Pause4SinglePlayerScreen")
	  {
			_screenManager.LoadScreen("Pause4SinglePlayerScreen");	
	  }	
	  else if(_screenManager.userdata == "Pause4MultiplayerScreen")
      {
			_screenManager.LoadScreen("Pause4MultiplayerScreen");	
      }
      else if(_screenManager.userdata == "HomeScreen")
      {
			_screenManager.LoadScreen("HomeScreen");	
      }
      _screenManager.userdata = string.Empty;
	  _screenManager.RemoveAllPersistantGameObjects();
	  SoundManager.instance.ClickSound();
	}
   public override void OnEntryAnimationCompleted()
   {
	   // The FX and music sliders are activated only after the entry animation and only when
	   // fxSlider is assigned; banner ads are turned off at this point.
	   if(fxSlider!=null)
	   {
	   fxSlider.gameObject.SetActive(true);
	   musicSlider.gameObject.SetActive(true);
	   }
	   GameManager.instance.OnBannerAds(false,false);
   }
	
	/// <summary>
	/// Enabling half of the recorder toggle, mirroring the off branch in OnSelectedEvent with the
	/// locked-state texture and value 1; returns at once when recorderButton is unassigned.
	/// </summary>
	public void ActivateRecorder()
	{
		if(recorderButton == null)
			return;
	  recorderButton.GetComponent<GUITexture>().texture = recorderButton._texLockedState;
      recorderButton._texSelectedState = recorderButton._texLockedState;
	  recorderButton._texNormalState = recorderButton._texLockedState;
	  EventManager.instance.DataStorage("Recorder",1,false);
	}
	
	
	void RateApplication(eEXTERNAL_REQ_TYPE reqType,string requestedId, string receivedStatus)
	{
		// Only the exact response "true" counts: it adds 50 coins, saves AppRated as 1 with an
		// immediate PlayerPrefs.Save, and hides the option through CheckRateApp. Any other
		// response changes nothing, so the button stays for another try.
		if(receivedStatus == "true")
		{
			GameManager.instance.Coins += 50; 
			PlayerPrefs.SetInt("AppRated",1);
			PlayerPrefs.Save();
			CheckRateApp();
		}
	}
	
	void CheckRateApp()
	{
		// GetInt gives 0 for a missing key, so the option stays until a rating succeeds. This
		// hides the RateAppBG image, a different object from the RateAppBg GameObject that
		// CustomStatus toggles.
		if(PlayerPrefs.GetInt("AppRated") == 1)
		{
			RateAppBG.gameObject.SetActive(false);
			RateAppButton.gameObject.SetActive(false);
		}
	}
}
