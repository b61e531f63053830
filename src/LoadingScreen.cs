/*
 * Draws a loading bar, sends launch analytics and SDK requests, and loads the GamePlay scene. Once
 * a ScreenManager object exists there, it requests sign-in and, in the callback, enables that
 * ScreenManager and destroys itself. DontDestroyOnLoad keeps it alive across the scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadingScreen : GUIItemsManager{

	
	public Texture2D loadingScreen;

	public Texture2D loadingBar;

	public float loadTime;

	public float loadingBarStartPosX,loadingBarStartPosY;

	public float loadingBarWidth,loadingBarHeight;

	float width,height;
	
	float time;

    float midPointToLoad;
    bool isCrossedMidPoint = false;
    bool isLoadingCompleted = false;

	void Start () {
        EveryPlayHandler.Instance.Init();
        // The PlayerPrefs flag reads 0 until first set, so the first-launch event is sent once per
        // install; both branches use the same timings.
        if (PlayerPrefs.GetInt("Session_FirstGameLaunch_Success") == 0)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_FirstGameLaunch_Success", null);
            PlayerPrefs.SetInt("Session_FirstGameLaunch_Success", 1);
            loadTime = 0.1f;
            midPointToLoad = 0f;
        }
        else
        {
            loadTime = 0.1f;
            midPointToLoad = 0f;
        }
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Session_GameLaunch_Success", null);
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);
        DontDestroyOnLoad (this.gameObject);
		Init ();
	
	}
	
	void OnGUI ()
	{
		// Sizes are given for a 426 by 320 layout and scaled to the screen, so at 852 by 640 each
		// value doubles; the bar width grows with time/loadTime.
		GUI.DrawTexture (new Rect (loadingBarStartPosX * width / 426,
		                           loadingBarStartPosY * height / 320, 
		                           time / loadTime * loadingBarWidth * width / 426, 
		                           loadingBarHeight * height / 320), loadingBar);
	}
	
	void Update ()
	{
        if (isLoadingCompleted)
            return;
		width = Screen.width;
		height = Screen.height;
		
		time += Time.deltaTime;

        // With loadTime 0.1 the scene load starts after 0.05 seconds, and the flag limits it to
        // one call.
        if (!isCrossedMidPoint && time > loadTime / 2f)
        {
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
            SceneManager.LoadScene("GamePlay");
            isCrossedMidPoint = true;
        }
        // Waiting for ScreenManager covers a scene load slower than loadTime; isLoadingCompleted
        // then stops Update from requesting sign-in again.
        if (time > loadTime && GameObject.Find("ScreenManager") != null)
        {
            isLoadingCompleted = true;
            ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn, string.Empty, SignInCallBack);
        }
	}

    void SignInCallBack(eEXTERNAL_REQ_TYPE pReqType, string pData, string pResponse)
    {
        // Proceeds whatever the sign-in response contains.
        ActivateNextScene();
    }
    void ActivateNextScene()
    {
        GameObject.Find("ScreenManager").GetComponent<ScreenManager>().enabled = true;
        Destroy(this.gameObject);
    }
}
