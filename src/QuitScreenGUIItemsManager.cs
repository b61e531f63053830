/*
 * OnYes sends an application-quit request. OnCancel runs the callback stored by AddCallBack and
 * then destroys this object, so AddCallBack must be called first.
 */
using UnityEngine;

public class QuitScreenGUIItemsManager : MonoBehaviour {

	public delegate void CallBack ();
	private CallBack OnCallBack;
	public QuitScreenGUIItemsManager () {
		
	}

	public void OnYes() {
		ExternalInterfaceHandler.Instance.SendRequest( eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null );
	}

	public void OnCancel() {
		OnCallBack();
		Destroy ( gameObject );
	}

	public void AddCallBack( CallBack pCallback ) {
		OnCallBack = pCallback;
	}
}
