/*
 * Shows the tournament result screen. Awake looks for the tournament whose target matches player
 * 0's target and reads the final total. When the target is reached it awards and stores coins,
 * marks the trophy, and sends achievement and analytics requests; otherwise it shows zero coins
 * and the failed image. While a trophy is won, Update spawns a celebration particle about once per
 * second around the screen centre. After five seconds, or a tap on "TapButton", it loads the
 * single-player game-over screen, but only in the Settled state.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class TrophyGUIItemsManager : GUIItemsManager
{

	public GameObject celebParticlePrefab;
	public GameObject[] trophies;
	public GUIItemText reward;
	public GUIItemText minRequiredScore;
	public GUIItemText currentScoreText;
	public GUIItemImage achievedImage;
	public GUIItemImage failedImage;
	Vector3 lastPosition;
	float timer;
	bool isAchieved = false;
	private float factor = 1f;
    public UnityEngine.GUIText _ClicktoImage;
    public UnityEngine.GUIText _ClickToBGImage;

	void Awake()
{
		// Scales pixel offsets against a 480-pixel-wide reference, e.g. a 960-wide screen gives 2.
		factor = Screen.width/ 480f;
		lastPosition = new Vector3(Screen.width / 2f, Screen.height / 2f,0 );
		achievedImage.gameObject.SetActive(false);
		failedImage.gameObject.SetActive(false);

		// Every trophy is hidden first and only matching ones are shown, so trophies needs at
		// least as many entries as tournaments.
		for(int i = 0; i <GameManager.instance.tournaments.Count; i++) {
			trophies[i].SetActive(false);

			// Only the first word of the name is used, e.g. "Gold Cup" gives
			// "Tournament_GoldGameOver_" before the result is appended.
			string[] tName =  GameManager.instance.tournaments[i].tournamentName.Split(new char[]{' '});
			string analyticString = "Tournament_" + tName[0] + "GameOver_";

			if (GameManager.instance.tournaments[i].targetScore == GameManager.instance.Players[0].targetScore) {
				trophies[i].SetActive(true);

				// The total comes from entry maxFrames - 1 and is parsed as an integer, so a
				// non-numeric entry throws here.
				int score = int.Parse(GameManager.instance.Players[0].finalTotalScoreList[GameManager.instance.Players[0].maxFrames - 1]);

				// Matching the target counts as achieved, e.g. target 150 with score 150.
				if (GameManager.instance.tournaments[i].targetScore <= score) {
					isAchieved = true;
					// The new coin total is stored under "AvailCoins" as a string right after it
					// is added.
					GameManager.instance.Coins += GameManager.instance.tournaments[i].getReward();
					EventManager.instance.DataStorage ("AvailCoins", GameManager.instance.Coins + "");
					reward.GetComponent<GUIText>().text = GameManager.instance.tournaments[i].getReward() + " Coins";
					GameManager.instance.tournaments[i].isAchived = true;
					EventManager.instance.DataStorage ("Trophy" + i, "T");
					achievedImage.gameObject.SetActive(true);
					// The achievement id is the 1-based tournament index.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, (i+1)+ "");
					analyticString += "Achieved";
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, analyticString);
				} else {
					reward.GetComponent<GUIText>().text = 0 + " Coins";
					failedImage.gameObject.SetActive(true);
					analyticString += "Failed";
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, analyticString);
				}

				currentScoreText.gameObject.SetActive(true);
				currentScoreText.GetComponent<GUIText>().text =  "Score: " + score;


				minRequiredScore.gameObject.SetActive(true);
				minRequiredScore.GetComponent<GUIText>().text =  "Min. Req.Score: " + GameManager.instance.tournaments[i].targetScore;
						
						
			}
		}
	
	}

	void Start() {
		Init();
        _ClicktoImage.text = "TAP TO SKIP";
        _ClickToBGImage.text = "TAP TO SKIP";
	}

	// Update is called once per frame
	float screenTimer;
	void Update () {
		screenTimer += Time.deltaTime;
		if(isAchieved) {
			timer += Time.deltaTime;
			if(timer > 1) {
				// A z of 0.5 places the spawn point half a unit in front of the camera when
				// converted to world space.
				lastPosition.z = .5f;
					GameObject go = Instantiate(celebParticlePrefab, GameManager.instance.mainCamera.GetComponent<Camera>().ScreenToWorldPoint(lastPosition), Quaternion.identity);
					go.transform.parent = GameManager.instance.mainCamera.transform;
						// The next position is picked after each spawn, so the first burst appears
						// at the centre; e.g. 200 * 2 * 0.5 puts it 200 px right of centre.
						lastPosition.x = Screen.width / 2f + UnityEngine.Random.Range(100, 250) * factor * UnityEngine.Random.insideUnitCircle.x;
						lastPosition.y = Screen.height / 2f + UnityEngine.Random.Range(100, 200) * factor * UnityEngine.Random.insideUnitCircle.y;
				timer = 0;
			}
		}



		// Once past five seconds this fires every frame, but OnSelectedEvent acts only while
		// Settled.
		if(screenTimer > 5f ) {
			OnSelectedEvent(null);
		}
		checkUserButtonInput();
	}
	
	public override void OnSelectedEvent(GUIItem item) {
		if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
			// A null item means the timeout fired, and it takes the same path as a tap on
			// "TapButton".
			if(item == null ) {
				_screenManager.LoadScreen("GameOverSinglePlayerScreen");				
				GameManager.instance.SetUICamera(CameraMovementType.elliptical, true);
				return;
			}
			else {
				switch (item.name) 
				{
				case "TapButton":	
					_screenManager.LoadScreen ("GameOverSinglePlayerScreen");				
					GameManager.instance.SetUICamera(CameraMovementType.elliptical, true);						break;

					
				}	
			}

				
		}
	}
	
	public override void OnEntryAnimationCompleted() {
		// Banner ads are switched on once the screen has finished entering.
		GameManager.instance.OnBannerAds(true);
	}
}
