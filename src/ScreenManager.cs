using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows one screen at a time from its templates. LoadScreen exits the current screen, destroys
/// it once its exit is complete (or once it has destroyed itself), then instantiates the template
/// named as the screen. A LoadScreen made while a change is waiting only changes which screen
/// comes next. The main manager loads _FirstScreen when it is enabled (LoadingScreen does it).
/// </summary>
public class ScreenManager : MonoBehaviour
{
	#region Public
	/// <summary>
	/// The screen templates, each named as the screen and carrying its GUIItemsManager.
	/// </summary>
	public List<GameObject> _Screens = new List<GameObject>();

	/// <summary>
	/// Loaded when this manager is enabled while it shows nothing; empty for none.
	/// </summary>
	public string _FirstScreen = string.Empty;

	/// <summary>
	/// Free text screens leave for each other, e.g. the screen a shared screen returns to.
	/// </summary>
	[HideInInspector]
	public string userdata = string.Empty;

	/// <summary>
	/// Tells what the persistent objects are ("BackGround" once the home screen spawned its
	/// background); cleared with them.
	/// </summary>
	[HideInInspector]
	public string _PersistantObjectState = string.Empty;

	/// <summary>
	/// The screen shown, or the one exiting while a change waits. Null (destroyed) once a screen
	/// that destroys itself is gone.
	/// </summary>
	[HideInInspector]
	public GUIItemsManager mcurGUIItemsManager;
	#endregion

	#region Private
	private List<GameObject> mPersistantObjects = new List<GameObject>();
	private string mNextScreen = string.Empty;
	/// <summary>
	/// DisableInput came while no screen was shown: the screen loaded next has no input until
	/// EnableInput.
	/// </summary>
	private bool mIsInputHeld = false;
	#endregion

	void OnEnable()
	{
		if(_FirstScreen != string.Empty && mcurGUIItemsManager == null && mNextScreen == string.Empty)
		{
			LoadScreen(_FirstScreen);
		}
	}

	#region Screens
	public void LoadScreen(string pScreenName)
	{
		bool isChangeWaiting = mNextScreen != string.Empty;
		mNextScreen = pScreenName;
		if(isChangeWaiting)
		{
			return;
		}
		if(mcurGUIItemsManager == null)
		{
			ShowNextScreen();
			return;
		}
		if(mcurGUIItemsManager.State != eGUI_ITEMS_MANAGER_STATE.Exiting && mcurGUIItemsManager.State != eGUI_ITEMS_MANAGER_STATE.ExitComplete)
		{
			mcurGUIItemsManager.State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		}
		StartCoroutine(WaitForExitThenShow(mcurGUIItemsManager));
	}

	IEnumerator WaitForExitThenShow(GUIItemsManager pExitingManager)
	{
		while(pExitingManager != null && pExitingManager.State != eGUI_ITEMS_MANAGER_STATE.ExitComplete)
		{
			yield return null;
		}
		if(pExitingManager != null)
		{
			Destroy(pExitingManager.gameObject);
		}
		ShowNextScreen();
	}

	void ShowNextScreen()
	{
		string screenName = mNextScreen;
		mNextScreen = string.Empty;
		for(int i = 0; i < _Screens.Count; i++)
		{
			if(_Screens[i].name == screenName)
			{
				GameObject screen = Instantiate(_Screens[i]);
				screen.name = screenName;
				mcurGUIItemsManager = screen.GetComponent<GUIItemsManager>();
				mcurGUIItemsManager._screenManager = this;
				if(mIsInputHeld)
				{
					StartCoroutine(HoldInput());
				}
				return;
			}
		}
		Debug.Log("ScreenManager " + name + ": no screen named " + screenName);
	}

	/// <summary>
	/// Disables the held screen's input once it has started (a disabled screen would not start, and
	/// so would not enter).
	/// </summary>
	IEnumerator HoldInput()
	{
		yield return null;
		if(mIsInputHeld && mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager.enabled = false;
		}
	}
	#endregion

	#region Input
	/// <summary>
	/// Switches the shown screen's input. With no screen shown (the daily bonus panel asks at
	/// launch, before the first screen) a disabled input holds for the screen loaded next, until
	/// EnableInput.
	/// </summary>
	public void EnableInput()
	{
		mIsInputHeld = false;
		if(mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager.enabled = true;
		}
	}

	public void DisableInput()
	{
		mIsInputHeld = mcurGUIItemsManager == null;
		if(mcurGUIItemsManager != null)
		{
			mcurGUIItemsManager.enabled = false;
		}
	}
	#endregion

	#region Persistent objects
	/// <summary>
	/// Keeps an object across screen changes until RemoveAllPersistantGameObjects.
	/// </summary>
	public void AddPersistantObject(GameObject pObject)
	{
		mPersistantObjects.Add(pObject);
	}

	public void RemoveAllPersistantGameObjects()
	{
		for(int i = 0; i < mPersistantObjects.Count; i++)
		{
			Destroy(mPersistantObjects[i]);
		}
		mPersistantObjects.Clear();
		_PersistantObjectState = string.Empty;
	}
	#endregion
}
