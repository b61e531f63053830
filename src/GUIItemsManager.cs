using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every screen. Init finds the screen's items and starts the entry: the items with a
/// MenuItemEntryAnim move to their end positions, and once all are there (never sooner than
/// ANIMATION_TIME) the screen is Settled and OnEntryAnimationCompleted runs. Setting State to
/// Exiting runs the exit the same way with the MenuItemExitAnim items; then the state is
/// ExitComplete, OnExitAnimationCompleted runs, and after it onExitCompleteCallBack.
/// Input is read by checkUserButtonInput, which the base Update calls; disabling the component
/// (ScreenManager.DisableInput) stops the input but not the animations, which run as coroutines.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	#region Public
	public delegate void actionComplete();

	/// <summary>
	/// Time an entry or an exit takes, in seconds of game time.
	/// </summary>
	public const float ANIMATION_TIME = 0.3f;

	/// <summary>
	/// Set by the ScreenManager that loaded this screen.
	/// </summary>
	[HideInInspector]
	public ScreenManager _screenManager;

	/// <summary>
	/// Runs once after OnExitAnimationCompleted, each time an exit completes.
	/// </summary>
	public actionComplete onExitCompleteCallBack;

	/// <summary>
	/// Enter starts the entry again, Exiting starts the exit. Any animation still running stops.
	/// </summary>
	public eGUI_ITEMS_MANAGER_STATE State
	{
		get { return meState; }
		set
		{
			meState = value;
			if(meState == eGUI_ITEMS_MANAGER_STATE.Enter)
			{
				StartCoroutine(RunAnimation(++mAnimationId, true));
			}
			else if(meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
			{
				StartCoroutine(RunAnimation(++mAnimationId, false));
			}
		}
	}
	#endregion

	#region Protected
	protected eGUI_ITEMS_MANAGER_STATE meState;
	protected GUIItem[] mGUIItems = new GUIItem[0];
	#endregion

	#region Private
	/// <summary>
	/// Each entry or exit gets a new id; a running one whose id is no longer current stops.
	/// </summary>
	private int mAnimationId = 0;
	private List<MenuItemAnim> mRunningAnims = new List<MenuItemAnim>();
	private GUIItemButton mPressedButton;
	private GUIItemButton mHoverButton;
	#endregion

	/// <summary>
	/// Finds the items (inactive ones too) and starts the entry.
	/// </summary>
	public void Init()
	{
		mGUIItems = GetComponentsInChildren<GUIItem>(true);
		State = eGUI_ITEMS_MANAGER_STATE.Enter;
	}

	void Update()
	{
		checkUserButtonInput();
	}

	#region Input
	/// <summary>
	/// Reads input only while Settled. Escape calls OnBackButton. A press and a release over the
	/// same button call OnSelectedEvent with it; where buttons overlap, the one with the highest
	/// z is on top, as Unity layers GUITextures.
	/// </summary>
	public void checkUserButtonInput()
	{
		if(meState != eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			return;
		}
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackButton(KeyCode.Escape.ToString());
			return;
		}

		GUIItemButton hitButton = null;
		for(int i = 0; i < mGUIItems.Length; i++)
		{
			if(mGUIItems[i] != null && mGUIItems[i].meGUIItemType == eGUI_ITEM_TYPE.Button && mGUIItems[i].gameObject.activeInHierarchy
				&& mGUIItems[i].GetComponent<GUITexture>().HitTest(Input.mousePosition, Camera.main))
			{
				if(hitButton == null || mGUIItems[i].transform.position.z > hitButton.transform.position.z)
				{
					hitButton = (GUIItemButton)mGUIItems[i];
				}
			}
		}

		if(Input.GetMouseButtonDown(0))
		{
			mPressedButton = hitButton;
			if(mPressedButton != null)
			{
				mPressedButton.OnPress();
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			GUIItemButton pressedButton = mPressedButton;
			mPressedButton = null;
			if(pressedButton != null)
			{
				pressedButton.OnRelease(pressedButton == hitButton);
				if(pressedButton == hitButton)
				{
					OnSelectedEvent(pressedButton);
				}
			}
		}
		else if(!Input.GetMouseButton(0) && hitButton != mHoverButton)
		{
			if(mHoverButton != null)
			{
				mHoverButton.OnHoverExit();
			}
			mHoverButton = hitButton;
			if(mHoverButton != null)
			{
				mHoverButton.OnHoverEnter();
			}
		}
	}
	#endregion

	#region Animation
	IEnumerator RunAnimation(int pAnimationId, bool isEntry)
	{
		// An entry cut short by an exit (or the reverse) stops its items where they are.
		for(int i = 0; i < mRunningAnims.Count; i++)
		{
			if(mRunningAnims[i] != null)
			{
				mRunningAnims[i].StopAnimation();
			}
		}
		mRunningAnims.Clear();
		MenuItemAnim[] anims = isEntry ? (MenuItemAnim[])GetComponentsInChildren<MenuItemEntryAnim>(true) : (MenuItemAnim[])GetComponentsInChildren<MenuItemExitAnim>(true);
		for(int i = 0; i < anims.Length; i++)
		{
			mRunningAnims.Add(anims[i]);
			anims[i].StartAnimation(this);
		}

		float time = 0f;
		do
		{
			yield return null;
			if(pAnimationId != mAnimationId)
			{
				yield break;
			}
			time += Time.deltaTime;
		}
		while(time < ANIMATION_TIME || IsAnyItemAnimating());

		if(isEntry)
		{
			meState = eGUI_ITEMS_MANAGER_STATE.Settled;
			OnEntryAnimationCompleted();
		}
		else
		{
			meState = eGUI_ITEMS_MANAGER_STATE.ExitComplete;
			OnExitAnimationCompleted();
			if(onExitCompleteCallBack != null)
			{
				onExitCompleteCallBack();
			}
		}
	}

	/// <summary>
	/// An item that is hidden (or destroyed) while it moves does not hold the screen back.
	/// </summary>
	bool IsAnyItemAnimating()
	{
		for(int i = 0; i < mRunningAnims.Count; i++)
		{
			if(mRunningAnims[i] != null && mRunningAnims[i].gameObject.activeInHierarchy)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Called by a MenuItemEntryAnim or MenuItemExitAnim when its item has reached its end
	/// position.
	/// </summary>
	public void OnItemAnimationCompleted(MenuItemAnim pAnim)
	{
		mRunningAnims.Remove(pAnim);
	}
	#endregion

	#region Virtual
	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	public virtual void OnBackButton(string pString)
	{
	}

	public virtual void OnEntryAnimationCompleted()
	{
	}

	public virtual void OnExitAnimationCompleted()
	{
	}
	#endregion
}
