/*
 * Runs the shop screen, where the player views balls, unlocks them with coins or by watching video
 * ads, and earns coins from ads. Awake registers the instance with GameManager. Start hides
 * controls that depend on the build type and selects ball 0. From then on, mSelectedBallIndex and
 * GameManager._ballindex name the ball that the unlock and video buttons act on. Ball data (cost,
 * lock flag, videos watched, trial count) lives in GameManager.balls; this screen edits it and
 * then redraws through UpdateLockStatus, Selectball and SetBallRemainingText. The two video
 * buttons share one ad callback, and isVideocalledforcoins, set just before each request, tells it
 * which reward to grant.
 */
using UnityEngine;

public class ShopGUIItemsManager : GUIItemsManager {
	
	public GUIItemImage		 selectedUIBallImage;
	public GUIItemText 		 selectedBallWeightText;
	public GUIItemText		 selectedBallCostText;
	public GUIItemText		 availableCoins;
	
	public GUIItemButton 	 unLockButton;
	public GUIItemButton	 VideoAdsforFreeballs;
	public GUIItemButton     buyCoinsButton;
	
	/// <summary>
	/// balls and locks are indexed like GameManager.balls, so each must have at least as many
	/// entries as there are balls.
	/// </summary>
	public GUIItemButton[] 	 balls;
	public GUIItemImage[] 	 locks;
	
	public GUIText			_Gettrialtext;
	public GUIText 			_AvailableTrials;
	public GUIText 			_WatchedVideos;
	public GUIText 			_RemainingVideos;
	
	public GUIText 			_UnlockText;
	public GUIText[] 		_WatchVideoInfoText;
	public GUITexture[] 	__WatchVideoInfoTexture;
	/// <summary>
	/// _Balltrialtext and _Balltrialbg hold trial counters only for balls from index 3 up, so slot
	/// i belongs to ball i+3.
	/// </summary>
	public GUIText[]		_Balltrialtext;
	public GUITexture[]		_Balltrialbg;
	public GameObject VdeoButton;
	public GameObject Paymentinfobg;
	public GameObject SelectedBallCostText;
	public GameObject TrailBg;
	public GameObject TrailText;
	public GameObject TrailTextValue;
	public GameObject unlockButton;
	public GameObject Unlocktext;
	public GameObject BuyCoinstext;
	public GameObject VideoButtonText;
	public static ShopGUIItemsManager _instance;
	
	/// <summary>
	/// Stays -1 until Start selects ball 0, and UpdateTextandTexture skips reselecting while it is
	/// still -1.
	/// </summary>
	private int mSelectedBallIndex = -1;
	private GameManager _Gamemanager;
	
	/// <summary>
	/// Set just before each ad request so that the shared VideoAdsCallBack knows whether to grant
	/// coins or a video credit for a ball; a later tap overwrites it.
	/// </summary>
	private bool isVideocalledforcoins = false;
	
	void Awake()
	{
		// Registers this screen both as the static _instance and as GameManager._shop so other
		// screens can reach it, for example to call UpdateTextandTexture after they change coins
		// or balls.
		_Gamemanager = GameManager.instance;
		_instance = this;
		_Gamemanager._shop = this;
		
		selectedBallCostText.GetComponent<GUIText>().text = "                    Unlocked";
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsScreen,"Shop",null);
	}
	void Start()
	{
		Init();
		
		// UpdateLockStatus runs before Selectball(0) because it writes "Unlocked" into the cost
		// text whenever any ball is unlocked; selecting afterwards restores the right text for
		// ball 0.
		UpdateLockStatus();
		CustomStatus();
		
		SetBallRemainingText(0,true);
		
		// Picks the first ball, so its unlock controls and an unlock tapped at once go by it.
		Selectball(0);
		availableCoins.GetComponent<GUIText>().text = _Gamemanager.Coins.ToString();
	}
	
	/// <summary>
	/// For the Custom, CustomWithQuit and FreeWithOutIAP builds, hides the same eleven purchase,
	/// video and trial objects, listed in a different order in each case; the Free, Premium,
	/// CustomWithIAP and FreeWithAlphonso builds leave them as the scene sets them.
	/// </summary>
	void CustomStatus()
	{
		switch(ExternalInterfaceHandler.Instance.BuildType)
		{
			case eEXTERNAL_Build_Type.Free:
				break;
			
			case eEXTERNAL_Build_Type.Premium:
				break;
			
			case eEXTERNAL_Build_Type.Custom:
				
				buyCoinsButton.gameObject.SetActive(false);
				VdeoButton.SetActive(false);
				Paymentinfobg.SetActive(false);
				TrailBg.SetActive(false);
				TrailText.SetActive(false);
				SelectedBallCostText.SetActive(false);
				TrailTextValue.SetActive(false);
				unlockButton.SetActive(false);
				Unlocktext.SetActive(false);
				BuyCoinstext.SetActive(false);
				VideoButtonText.SetActive(false);
				
				break;
			
			case eEXTERNAL_Build_Type.CustomWithQuit:
				
				buyCoinsButton.gameObject.SetActive(false);
				VdeoButton.SetActive(false);
				Paymentinfobg.SetActive(false);
				SelectedBallCostText.SetActive(false);
				TrailTextValue.SetActive(false);
				unlockButton.SetActive(false);
				Unlocktext.SetActive(false);
				TrailBg.SetActive(false);
				TrailText.SetActive(false);
				BuyCoinstext.SetActive(false);
				VideoButtonText.SetActive(false);
				break;
			
			case eEXTERNAL_Build_Type.CustomWithIAP:
				
				break;
				
				case eEXTERNAL_Build_Type.FreeWithOutIAP:
				
				buyCoinsButton.gameObject.SetActive(false);
				VdeoButton.SetActive(false);
				Paymentinfobg.SetActive(false);
				TrailBg.SetActive(false);
				TrailText.SetActive(false);
				SelectedBallCostText.SetActive(false);
				TrailTextValue.SetActive(false);
				unlockButton.SetActive(false);
				Unlocktext.SetActive(false);
				BuyCoinstext.SetActive(false);
				VideoButtonText.SetActive(false);
			
				break;
			
				case eEXTERNAL_Build_Type.FreeWithAlphonso:
				
				break;
		}
	}
	public override void OnBackButton(string pString)
	{
		// user data parametr is intially set to nothing, Since we go to Shop screen for unlocking balls
		// after done, we expect to load the previous screen from where ball selection was called
		
		if(_screenManager.userdata == string.Empty)
                _screenManager.LoadScreen("HomeScreen");
        else{
			_screenManager.LoadScreen(_screenManager.userdata);
			// Cleared after use so that a later back press, from a visit that sets no caller,
			// falls back to HomeScreen.
			_screenManager.userdata = string.Empty;
		}
		
        SoundManager.instance.ClickSound();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		// Taps are ignored unless the screen is Settled, so nothing runs while the entry or exit
		// animation plays.
		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			
			// Same routing as OnBackButton: return to the screen saved in userdata, or to
			// HomeScreen when it is empty.
			if(item.name == "BackButton")
            {
                if(_screenManager.userdata == string.Empty)
                    _screenManager.LoadScreen("HomeScreen");
                else{
					_screenManager.LoadScreen(_screenManager.userdata);
					_screenManager.userdata = string.Empty;
				}
                SoundManager.instance.ClickSound();
            }
            else if(item.name == "UnlockBallButton")
            {
                // Check if player has enough Coins to Purchase the ball
				if(_Gamemanager.Coins >= _Gamemanager.balls[mSelectedBallIndex].cost)
                {
                	// With enough coins, the UI first switches to its unlocked state; then coins
                	// are deducted and the ball unlocked, and both are stored through
                	// EventManager.DataStorage under "AvailCoins" and under "ballLockflag" plus
                	// the index with value "F". For example, 800 coins and a 500-coin ball leave
                	// 300 stored. An equal balance is enough, because the check is >=.
                	OnBallUnlocked();
                	VideoAdsforFreeballs.gameObject.SetActive(false);
					_Gettrialtext.gameObject.SetActive(false);
                    _Gamemanager.Coins -= _Gamemanager.balls[mSelectedBallIndex].cost;     
                    EventManager.instance.DataStorage("AvailCoins",_Gamemanager.Coins.ToString(),false);
					
                    _Gamemanager.balls[mSelectedBallIndex].isLocked = false;
					EventManager.instance.DataStorage("ballLockflag"+mSelectedBallIndex,"F",false);
                    UpdateLockStatus();
                    UpdateUICurrency();
                    
                    SoundManager.instance.UnlockSound();
					
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent,"Unlocks_Ball_"+_Gamemanager.balls[mSelectedBallIndex].weight+" lbs",null);
                }
                else
                {	
					// Without enough coins, opens InsufficientCoinScreen on the sub-sub screen
					// manager and disables input here while it is shown.
					_Gamemanager.subSubScreenManager.LoadScreen("InsufficientCoinScreen");
					_screenManager.DisableInput();
                
                    SoundManager.instance.ErrorSound();
                }
            }
            // Add more Coins
            else if(item.name == "AvailCurrencyButton")
            {
				// Input on the main screen stays disabled while BuyCoinsScreen is open as a
				// sub-screen.
				_Gamemanager.screenManager.DisableInput();
				_Gamemanager.subScreenManager.LoadScreen("BuyCoinsScreen");
				
				SoundManager.instance.ClickSound();
			}
            // Selecting the appropriate Ball.
            else if(item.name == "BallCover 1")
            {
                // Each BallCover N selects ball index N-1; only BallCover 6 adds extra behaviour.
                SoundManager.instance.ClickSound();
                Selectball(0);
            }
            else if(item.name == "BallCover 2")
            {
                SoundManager.instance.ClickSound();
                Selectball(1);
            }
            else if(item.name == "BallCover 3")
            {
                SoundManager.instance.ClickSound();
                Selectball(2);
            }
            else if(item.name == "BallCover 4")
            {
                SoundManager.instance.ClickSound();
                Selectball(3);
            }
            else if(item.name == "BallCover 5")
            {
                SoundManager.instance.ClickSound();
                Selectball(4);
            }
             else if(item.name == "BallCover 6")
            {
                SoundManager.instance.ClickSound();
                // BallCover 6 picks ball 6; while it is locked, it also opens WanttoUnlockballpopup
                // for it and blocks input here.
                Selectball(5);
                if(_Gamemanager.balls[5].isLocked)
                {
                    GameManager.instance.subScreenManager.LoadScreen("WanttoUnlockballpopup");
                    _screenManager.DisableInput ();
                }
            }
             else if(item.name == "BallCover 7")
            {
                SoundManager.instance.ClickSound();
                Selectball(6);
            }
             else if(item.name == "BallCover 8")
            {
                SoundManager.instance.ClickSound();
                Selectball(7);
            }
            else if(item.name == "BallCover 9")
            {
                SoundManager.instance.ClickSound();
                Selectball(8);
            }
            else if(item.name == "BallCover 10")
            {
                SoundManager.instance.ClickSound();
                Selectball(9);
            }
            else if(item.name == "BallCover 11")
            {
                SoundManager.instance.ClickSound();
                Selectball(10);
            }
            else if(item.name == "BallCover 12")
            {
                SoundManager.instance.ClickSound();
                Selectball(11);
            }
			else if(item.name == "VideoButtonForCoins")
			{
				// Both video buttons send the same Show_Video_Ads request; only this flag differs
				// between them.
				isVideocalledforcoins = true;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads,string.Empty,VideoAdsCallBack);
			}
            else if(item.name == "VideoButton") // Ads through 3rd party
            {
				isVideocalledforcoins = false;
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads,string.Empty,VideoAdsCallBack);
            }
            
		}
	}
	public override void OnEntryAnimationCompleted ()
	{
	    // Shows banner ads once the entry animation has finished.
	    _Gamemanager.OnBannerAds(true,false);
	}
	/// <summary>
	/// Shows the lock image for each locked ball and hides it for each unlocked one, then refreshes
	/// all trial counters. Any unlocked ball resets the cost text to "Unlocked", so callers that
	/// need the selected ball's cost run Selectball afterwards, as Start and UpdateTextandTexture
	/// do.
	/// </summary>
	void UpdateLockStatus()
	{
		for(int i=0;i<_Gamemanager.balls.Count;i++)
		{
			if(_Gamemanager.balls[i].isLocked){
				locks[i].gameObject.SetActive(true);
			}
			else{
				locks[i].gameObject.SetActive(false);
				selectedBallCostText.GetComponent<GUIText>().text = "                    Unlocked";
			}
			
		}
		SetBallRemainingText(0,true);
	}
	/// <summary>
	/// Stores the index both here and in GameManager._ballindex, which the video callback reads.
	/// Highlights only the chosen cover, then fills the info panel. For a locked ball it shows the
	/// cost, trials and video progress: 1 of 3 videos watched shows remaining "2" and "1/3". For an
	/// unlocked ball it calls OnBallUnlocked, which also saves. Weight text and preview image are
	/// set either way.
	/// </summary>
	void Selectball(int selectedBallIndex)
	{
		mSelectedBallIndex = selectedBallIndex;
		_Gamemanager._ballindex = mSelectedBallIndex;
		for(int i=0 ; i< _Gamemanager.balls.Count ; i++)
		{
			if(i == selectedBallIndex )
			{
				balls[i].GetComponent<GUITexture>().texture = balls[i]._texSelectedState;
				// Display the Cost and Update the Selected Ball Info on Screen
				if( _Gamemanager.balls[i].isLocked )
				{
					
					selectedBallCostText.GetComponent<GUIText>().text = _Gamemanager.balls[i].cost + " Coins";
					_RemainingVideos.text = (_Gamemanager.balls[i]._RequiredVideoToUnlock-_Gamemanager.balls[i]._VideoWatched).ToString();
					_AvailableTrials.text = _Gamemanager.balls[i].ballavailability.ToString();
					_WatchedVideos.text = _Gamemanager.balls[i]._VideoWatched.ToString()+"/"+_Gamemanager.balls[i]._RequiredVideoToUnlock.ToString();
					OnBallLocked();
					// OnBallLocked does not show the free-trial video button or its text, so they
					// are enabled here.
					VideoAdsforFreeballs.gameObject.SetActive(true);
					_Gettrialtext.gameObject.SetActive(true);
					_Gettrialtext.text = _Gamemanager.balls[i].freeballonwatchvideo.ToString();
				}
				else
				{
					OnBallUnlocked();
				}
				
				selectedBallWeightText.GetComponent<GUIText>().text = _Gamemanager.balls[i].weight + " lbs";
				selectedUIBallImage.GetComponent<GUITexture>().texture = _Gamemanager.balls[i].ball;
			}
			else
			{
				balls[i].GetComponent<GUITexture>().texture = balls[i]._texNormalState;
			}
		}
	}
	
	/// <summary>
	/// Redraws the locks, the trial counts, the picked ball and the coins after another screen
	/// changed them.
	/// </summary>
	public void UpdateTextandTexture()
	{
		UpdateLockStatus();
		if(mSelectedBallIndex >= 0)
			Selectball(mSelectedBallIndex);
		availableCoins.GetComponent<GUIText>().text = _Gamemanager.Coins.ToString();
	}
	
	/// <summary>
	/// Refreshes the coin label and plays the unlock sound together.
	/// </summary>
	public void UpdateUICurrency()
	{
		availableCoins.GetComponent<GUIText>().text = _Gamemanager.Coins.ToString();
		SoundManager.instance.UnlockSound();
	}
    /// <summary>
    /// Grants a reward only when the status string is exactly "true"; any other status leaves
    /// everything unchanged. In the coins case it adds 50 (120 becomes 170), updates the label and
    /// saves.
    /// </summary>
    void VideoAdsCallBack(eEXTERNAL_REQ_TYPE reqType,string requestedId, string receivedStatus)
    {
    	if(receivedStatus == "true")
    	{
			if(!isVideocalledforcoins)
			{
				UpdateBallleftStatus();
			}else
			{
				_Gamemanager.Coins = _Gamemanager.Coins + 50;
            	availableCoins.GetComponent<GUIText>().text = _Gamemanager.Coins.ToString();
                SoundManager.instance.UnlockSound();
                GameManager.instance.SaveBallDataandcoins();
			}
		}
    }
	/// <summary>
	/// Credits one watched video to the ball in GameManager._ballindex and grants its free trials.
	/// The ball unlocks only when watched equals required exactly: with 3 required, watched goes
	/// from 2 to 3 and the ball unlocks. Trials are added on every view, including the unlocking
	/// one: 2 available plus freeballonwatchvideo 1 gives 3.
	/// </summary>
	void UpdateBallleftStatus()
	{
		int currentindex = _Gamemanager._ballindex;
		// Read before the counters change; ballavailable is the base that the free trials are
		// added to below.
		int ballavailable = _Gamemanager.balls[currentindex].ballavailability;
		int freeballavailable = _Gamemanager.balls[currentindex].freeballonwatchvideo;
		 _Gamemanager.balls[currentindex]._VideoWatched++;
		 SetBallRemainingText(currentindex,true);
		if(_Gamemanager.balls[currentindex]._RequiredVideoToUnlock == _Gamemanager.balls[currentindex]._VideoWatched )
		{
			_Gamemanager.balls[currentindex].isLocked = false;
			OnBallUnlocked();
			UpdateLockStatus();
		}
		_Gamemanager.balls[currentindex].ballavailability = ballavailable+freeballavailable;
		_AvailableTrials.text = _Gamemanager.balls[currentindex].ballavailability.ToString();
		_RemainingVideos.text = (_Gamemanager.balls[currentindex]._RequiredVideoToUnlock-_Gamemanager.balls[currentindex]._VideoWatched).ToString();
		_WatchedVideos.text = _Gamemanager.balls[currentindex]._VideoWatched.ToString()+"/"+_Gamemanager.balls[currentindex]._RequiredVideoToUnlock.ToString();
		// The final pass writes only this ball's trial counter, now holding the new availability.
		SetBallRemainingText(currentindex,false);
	}
	
	/// <summary>
	/// Hides every unlock and video control, shows "---" for trials and saves ball data and coins
	/// through GameManager, so each call also persists state.
	/// </summary>
	void OnBallUnlocked()
	{
		_AvailableTrials.text = "---";
		VideoAdsforFreeballs.gameObject.SetActive(false);
		_Gettrialtext.gameObject.SetActive(false);
		unLockButton.gameObject.SetActive(false);
		_UnlockText.gameObject.SetActive(false);
		selectedBallCostText.GetComponent<GUIText>().text = "                            Unlocked";
		_RemainingVideos.gameObject.SetActive(false);
		_WatchedVideos.gameObject.SetActive(false);
		for(int i=0;i<_WatchVideoInfoText.Length;i++)
		{
			_WatchVideoInfoText[i].gameObject.SetActive(false);
		}
		for(int i=0;i<__WatchVideoInfoTexture.Length;i++)
		{
			__WatchVideoInfoTexture[i].gameObject.SetActive(false);
		}
		GameManager.instance.SaveBallDataandcoins();
	}
	/// <summary>
	/// Shows the unlock button and the video-progress widgets but sets no text; Selectball fills
	/// the values in.
	/// </summary>
	void OnBallLocked()
	{
		unLockButton.gameObject.SetActive(true);
		_UnlockText.gameObject.SetActive(true);
		_RemainingVideos.gameObject.SetActive(true);
		_WatchedVideos.gameObject.SetActive(true);
		for(int i=0;i<_WatchVideoInfoText.Length;i++)
		{
			_WatchVideoInfoText[i].gameObject.SetActive(true);
		}
		for(int i=0;i<__WatchVideoInfoTexture.Length;i++)
		{
			__WatchVideoInfoTexture[i].gameObject.SetActive(true);
		}
		
	}
	/// <summary>
	/// With pCallforLockStatus true, pBallNumber is ignored and every ball from index 3 up is
	/// refreshed: unlocked balls get their trial background and text hidden, and locked balls show
	/// ballavailability. With false, only the slot for pBallNumber is written, at index
	/// pBallNumber-3; for example, ball 5 uses slot 2. Slots hidden here are not shown again by
	/// this method.
	/// </summary>
	void SetBallRemainingText(int pBallNumber,bool pCallforLockStatus)
	{
		if(pCallforLockStatus){
			for(int i=3;i<_Gamemanager.balls.Count;i++)
			{
				if(!_Gamemanager.balls[i].isLocked)
				{
					_Balltrialbg[i-3].gameObject.SetActive(false);
					_Balltrialtext[i-3].gameObject.SetActive(false);
				}else
				{
					_Balltrialtext[i-3].text = _Gamemanager.balls[i].ballavailability.ToString();
				}
			}
		}else
			_Balltrialtext[pBallNumber-3].text = _Gamemanager.balls[pBallNumber].ballavailability.ToString();
		
	}
}
