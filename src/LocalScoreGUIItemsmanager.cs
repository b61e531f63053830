/*
 * Shows a local high-score table read from stored "UserN" and "UserNScore" entries and lets the
 * player clear it. Awake fills rows up to the first missing name, then shows the reset button only
 * if the first row has text. Input is acted on only once the base manager state is Settled. The
 * object is destroyed after its exit animation, but only once the entry animation has finished and
 * installed that callback.
 */
using UnityEngine;

public class LocalScoreGUIItemsmanager : GUIItemsManager
{
	public GUIItemButton resetButton;

	public GUIItemText[] serialNos;

	public GUIItemText[] playerNames;

	public GUIItemText[] playerScores;

	private void Awake()
	{
		int i = 0;
		for (; i < serialNos.Length; i++)
		{
			// Rows are filled in order and stop at the first empty name, so later entries after a
			// gap are never shown.
			if (EventManager.instance.DataStorage("User" + (i + 1), string.Empty, true) == string.Empty)
			{
				break;
			}
			serialNos[i].GetComponent<GUIText>().text = i + 1 + string.Empty;
			playerNames[i].GetComponent<GUIText>().text = EventManager.instance.DataStorage("User" + (i + 1), string.Empty, true);
			playerScores[i].GetComponent<GUIText>().text = EventManager.instance.DataStorage("User" + (i + 1) + "Score", string.Empty, true);
		}
		if (serialNos[0].GetComponent<GUIText>().text == string.Empty)
		{
			resetButton.gameObject.SetActive(false);
		}
		else
		{
			resetButton.gameObject.SetActive(true);
		}
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
	}

	private void Start()
	{
		Init();
	}

	public override void OnBackButton(string pString)
	{
		State = eGUI_ITEMS_MANAGER_STATE.Exiting;
		SoundManager.instance.ClickSound();
	}

	public override void OnSelectedEvent(GUIItem item)
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SoundManager.instance.ClickSound();
			if (item.name == "CancelButton")
			{
				State = eGUI_ITEMS_MANAGER_STATE.Exiting;
			}
			if (item.name == "ResetButton")
			{
				for (int i = 0; i < serialNos.Length; i++)
				{
					// Passing false stores the empty value; the true calls below read it back to
					// refresh the labels.
					EventManager.instance.DataStorage("User" + (i + 1), string.Empty, false);
					EventManager.instance.DataStorage("User" + (i + 1) + "Score", string.Empty, false);
					serialNos[i].GetComponent<GUIText>().text = string.Empty;
					playerNames[i].GetComponent<GUIText>().text = EventManager.instance.DataStorage("User" + (i + 1), string.Empty, true);
					playerScores[i].GetComponent<GUIText>().text = EventManager.instance.DataStorage("User" + (i + 1) + "Score", string.Empty, true);
				}
				resetButton.gameObject.SetActive(false);
			}
		}
	}

	public override void OnEntryAnimationCompleted()
	{
		// Installing the destroy callback here means an exit started before the entry finishes
		// leaves the object alive.
		onExitCompleteCallBack = ExitCallBack;
	}

	public override void OnExitAnimationCompleted()
	{
		// Restores input and banner ads, which Awake hid for this screen.
		GameManager.instance.screenManager.EnableInput();
		GameManager.instance.OnBannerAds(true, true);
	}

	private void ExitCallBack()
	{
		Object.Destroy(base.gameObject);
	}
}
