using UnityEngine;

//This class manages all the IMGUI rendered items

public class GUIManager : MonoBehaviour
{
	public enum eGameState
	{
		Home,
		GamePlayState,
		GamePauseState,
		GameOverState
	}

	//Initial callbacks
	private void Awake()
	{
		
	}

	//Rendering the start button
	private void OnGUI()
	{
		// The button is drawn every GUI pass while this component is enabled.
		if (GUI.Button(new Rect(Screen.width / 2f - 100, Screen.height / 2f - 100, 100, 100), "Start"))
		{
			EventManager.instance.GameStartTrigger();
			// Disabling stops OnGUI so the button disappears until StartGUI is called.
			this.enabled = false; 
		}
	}

	public void StartGUI()
	{
		this.enabled = true; 
	}

	private void GameStart()
	{
		
	}

	private void GamePause()
	{
		
	}

	private void GameResume()
	{
		
	}

	private void GameOver()
	{
		
	}

}
