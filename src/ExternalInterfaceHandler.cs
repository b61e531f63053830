using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class sends the game's requests (sign-in, ads, analytics, scores, rating, mic, quit) to the
/// native Android side implemented in Java, and hands each answer to the request's callback.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour {

	#region Members

	public delegate void ResponseCallBack(eEXTERNAL_REQ_TYPE pReqType, string pData, string pResponse);

	/// <summary>
	/// The build's flavour. Free unless the scene sets it.
	/// </summary>
	public eEXTERNAL_Build_Type BuildType = eEXTERNAL_Build_Type.Free;

	private static ExternalInterfaceHandler mInstance = null;

	private eEXTERNAL_BackGround_FullAds meBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;

	private bool mIsMicOn = false;

	private AdsHandler mAdsHandler = null;

	// The request waiting for its answer, one per request type: its data and its callback.
	private Dictionary<eEXTERNAL_REQ_TYPE, string> mPendingData = new Dictionary<eEXTERNAL_REQ_TYPE, string>();
	private Dictionary<eEXTERNAL_REQ_TYPE, ResponseCallBack> mPendingCallBacks = new Dictionary<eEXTERNAL_REQ_TYPE, ResponseCallBack>();

	#endregion Members

	#region Properties

	public static ExternalInterfaceHandler Instance
	{
		get{
			// The object is created on first access, unless the scene holds one already, and is
			// kept across scene loads.
			if (mInstance == null) {
				GameObject gameObject = new GameObject();
				gameObject.name = "ExternalInterfaceHandler";
				DontDestroyOnLoad(gameObject);
				mInstance = gameObject.AddComponent<ExternalInterfaceHandler>();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// When Activate, a full-screen ad is asked for as the app comes back from pause.
	/// </summary>
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds
	{
		get{
			return meBackGroundAds;
		}
		set{
			meBackGroundAds = value;
		}
	}

	/// <summary>
	/// The mic state the phone gave in its last MicStatus answer.
	/// </summary>
	public bool IsMicOn
	{
		get{
			return mIsMicOn;
		}
	}

	#endregion Properties

	#region Unity messages

	void Awake () {
		// A handler the scene places (with its BuildType) is the instance.
		if (mInstance == null) {
			mInstance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	void OnApplicationPause (bool pIsPause) {
		if (!pIsPause && meBackGroundAds == eEXTERNAL_BackGround_FullAds.Activate) {
			SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads);
		}
	}

	#endregion Unity messages

	#region Requests

	/// <summary>
	/// Sends the request to the Java side. Its answer, if it gives one, goes to pCallback.
	/// </summary>
	/// <param name="eRequestType">The request.</param>
	/// <param name="pStrData">The request's data.</param>
	/// <param name="pCallback">Called with the answer.</param>
	public void SendRequest (eEXTERNAL_REQ_TYPE eRequestType, string pStrData = "", ResponseCallBack pCallback = null) {

		// Full-screen ads go out only as often as the AdsHandler allows.
		if (eRequestType == eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads) {
			if (mAdsHandler == null) {
				mAdsHandler = GetComponent<AdsHandler>();
			}
			if (mAdsHandler == null) {
				mAdsHandler = gameObject.AddComponent<AdsHandler>();
			}
			if (!mAdsHandler.IsAdsDisplayAllowed(eRequestType)) {
				return;
			}
		}

		mPendingData[eRequestType] = pStrData;
		mPendingCallBacks[eRequestType] = pCallback;

		// One Java method a request, named like the request type.
		MultiplayerCommunicator.javaClass.CallStatic(eRequestType.ToString(), pStrData, MultiplayerCommunicator.getCurrentActivity());
	}

	/// <summary>
	/// The Java side's answer, as "RequestType|response".
	/// </summary>
	/// <param name="pMessage">The request type's name and the response.</param>
	public void ResponseReceiver (string pMessage) {
		int lSeparator = pMessage.IndexOf('|');
		eEXTERNAL_REQ_TYPE eRequestType = (eEXTERNAL_REQ_TYPE)System.Enum.Parse(typeof(eEXTERNAL_REQ_TYPE), pMessage.Substring(0, lSeparator));
		string lResponse = pMessage.Substring(lSeparator + 1);

		if (eRequestType == eEXTERNAL_REQ_TYPE.MicStatus) {
			mIsMicOn = lResponse == "1";
		}

		// Each request gets a single answer: its callback is cleared before it is called.
		ResponseCallBack lCallBack;
		if (mPendingCallBacks.TryGetValue(eRequestType, out lCallBack)) {
			string lData = mPendingData[eRequestType];
			mPendingCallBacks.Remove(eRequestType);
			mPendingData.Remove(eRequestType);
			if (lCallBack != null) {
				lCallBack(eRequestType, lData, lResponse);
			}
		}
	}

	#endregion Requests
}
