using UnityEngine;

/// <summary>
/// Tutorial overlay shown before play starts; it raises the game-start event as soon as it starts.
/// </summary>
public class TapToSkipGUIItemsManager : GUIItemsManager {

	public Transform touchTut;
	public Transform mouseTut;

	public GUIItemText[] text;

	// Use this for initialization
	void Start () {

		base.Init();
		EventManager.instance.GameStartTrigger();

		// With no mouse tutorial assigned, the tutorials and labels keep their scene state.
		if (mouseTut == null)
			return;

		mouseTut.gameObject.SetActive (false);
		touchTut.gameObject.SetActive (true);

		text [0].GetComponent<GUIText> ().text = "TAP TO PLAY";
		text [1].GetComponent<GUIText> ().text = "TAP TO PLAY";
	}

	public override void OnSelectedEvent (GUIItem item) {

		// Can use screenManager if want to switch screen, or DialogManager if want to
		// do something like popup messagebox

		if(meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
		}
	}

	public override void OnExitAnimationCompleted () {

		// Leaving turns background ads off.
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
	}

}
