using UnityEngine;

public class UnlockedBallPopUP : GUIItemsManager
{

	GameObject _WantToUnlock;

	void Start()
	{
		_WantToUnlock = GameObject.Find ("WanttoUnlockballpopup");
		Init ();
	}

	public override void OnBackButton(string pString)
	{
		Destroy (gameObject);
	}
	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			Destroy (gameObject);
		}
	}
	void OnDestroy()
	{
		_screenManager.userdata = string.Empty;
		// Closing this pop-up also closes the object found by name in Start, while it is still there.
		if(_WantToUnlock != null)
		{
			_WantToUnlock.GetComponent<ConfirmationPopUpGUIItemManager>().CallExit ();
		}
	}

}
