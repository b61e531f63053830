/*
 * Runs the ball-selection HUD shown before a throw. Awake shows the timer in networked multiplayer
 * and hides pause for cash play. In OnDevice play it shows the current player's name followed by "
 * Turn", and it hides the name widgets in every other mode. Start returns balls held in
 * TempBallused to ballavailability, then renders the pin-view camera once through the Delay
 * coroutine. Once the entry animation completes, GameManager starts ball selection on the main
 * camera. Pause and back follow the same mode-to-pause-screen mapping as gameplay, including the
 * single-player pause screen for CashPlay.
 */
using UnityEngine;
using System.Collections;

public class SelectBallGUIItemsManager : GUIItemsManager {

    public GUIItemText timer;
    public GUIItemImage timerBG;
    Camera pinViewCamera;

    public GUIItemButton PauseButton;
    private InputControl inputControl;

    public GUIItemText[] playerName;
    public GUIItemImage playerNameBG;
    void Awake() {

        pinViewCamera = GameObject.Find("PinViewCamera").GetComponent<Camera>();
        inputControl = GameManager.instance.GetComponent<InputControl>();
        // Hidden by default and shown below only in multiplayer modes other than OnDevice.
        timer.gameObject.SetActive(false);
        timerBG.gameObject.SetActive(false);
        if (GameManager.instance.Game.gameType == GameType.MultiPlayer) {
            if (GameManager.instance.Game.gameSubType != GameSubType.OnDevice) {
                timer.gameObject.SetActive(true);
                timerBG.gameObject.SetActive(true);
            }
            if (GameManager.instance.Game.gameSubType == GameSubType.CashPlay) {
                PauseButton.gameObject.SetActive(false);
            }
        }
        if (GameManager.instance.Game.gameSubType == GameSubType.OnDevice) {
            foreach (GUIItemText _text in playerName) {
                // e.g. a player named "Sam" sees "Sam Turn" on every name label.
                _text.GetComponent<GUIText>().text = GameManager.instance.CurrentPlayer.playerName + " Turn";
            }
        }
        else {
            foreach (GUIItemText _text in playerName) {
                _text.gameObject.SetActive(false);
            }
            playerNameBG.gameObject.SetActive(false);
        }

    }

    void Start() {
        Init();
        // Balls are restored before the camera renders, so the selection page sees the updated
        // availability.
        SetBallUsedState();
        StartCoroutine(Delay());
    }

    /// <summary>
    /// Keeps the pin-view camera on until the end of the frame so it renders once, then switches it
    /// off.
    /// </summary>
    IEnumerator Delay() {
        if (pinViewCamera != null) {
            pinViewCamera.enabled = true;

            yield return new WaitForEndOfFrame();
            pinViewCamera.enabled = false;
        }
        else {
            Debug.Log("Add Pin view Camera for render texture");
        }
    }

    void Update() {
        // The fraction is floored, e.g. 7.9 shows "7". The text is updated even while the timer is
        // hidden.
        timer.GetComponent<GUIText>().text = Mathf.Floor(inputControl.controlTimer) + string.Empty;
        checkUserButtonInput();
    }
    /// <summary>
    /// Ball selection starts only after the entry animation, passing the main camera's Camera
    /// component.
    /// </summary>
    public override void OnEntryAnimationCompleted() {
        StartCoroutine(GameManager.instance.ActivateBallSelection(GameManager.instance.mainCamera.GetComponent<Camera>()));
    }

    /// <summary>
    /// Every mode loads a pause screen, with CashPlay using the single-player one. The click sound
    /// plays after the pause event.
    /// </summary>
    public override void OnBackButton(string pString) {
        GameManager.instance.lastScreen = this.gameObject.name;
        switch (GameManager.instance.Game.gameType) {

            case GameType.SinglePlayer:
                switch (GameManager.instance.Game.gameSubType) {
                    case GameSubType.Practice:
                        _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                        break;

                    case GameSubType.Exhibition:
                        _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                        break;

                    case GameSubType.Tournament:
                        _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                        break;
                }

                break;

            case GameType.MultiPlayer:
                switch (GameManager.instance.Game.gameSubType) {
                    case GameSubType.OnDevice:

                        _screenManager.LoadScreen("Pause4MultiplayerScreen");
                        break;

                    case GameSubType.WiFi:

                        _screenManager.LoadScreen("Pause4MultiplayerScreen");
                        break;

                    case GameSubType.BlueTooth:

                        _screenManager.LoadScreen("Pause4MultiplayerScreen");
                        break;
                    case GameSubType.CashPlay:
                        _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                        break;
                }
                break;
        }
        EventManager.instance.GamePauseTrigger();
        SoundManager.instance.ClickSound();
    }


    public override void OnSelectedEvent(GUIItem item) {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
            // Unlike the gameplay HUD, the click sound plays only for the pause button.
            if (item.name == "PauseButton") {
                SoundManager.instance.ClickSound();
                GameManager.instance.lastScreen = this.gameObject.name;
                switch (GameManager.instance.Game.gameType) {

                    case GameType.SinglePlayer:
                        switch (GameManager.instance.Game.gameSubType) {
                            case GameSubType.Practice:
                                _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                                break;

                            case GameSubType.Exhibition:
                                _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                                break;

                            case GameSubType.Tournament:
                                _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                                break;
                        }

                        break;

                    case GameType.MultiPlayer:
                        switch (GameManager.instance.Game.gameSubType) {
                            case GameSubType.OnDevice:

                                _screenManager.LoadScreen("Pause4MultiplayerScreen");
                                break;

                            case GameSubType.WiFi:
                                _screenManager.LoadScreen("Pause4MultiplayerScreen");
                                break;

                            case GameSubType.BlueTooth:

                                _screenManager.LoadScreen("Pause4MultiplayerScreen");
                                break;

                            case GameSubType.CashPlay:
                                _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                                break;
                        }
                        break;
                }
                EventManager.instance.GamePauseTrigger();
            }
        }
    }
    /// <summary>
    /// Example: availability 2 with TempBallused 1 becomes 3 and TempBallused 0. A Yes in the
    /// confirmation pop-up zeroes TempBallused first, so in that case nothing is returned.
    /// </summary>
    void SetBallUsedState() {
        for (int i = 0; i < GameManager.instance.balls.Count; i++) {
            GameManager.instance.balls[i].ballavailability = GameManager.instance.balls[i].ballavailability + GameManager.instance.balls[i].TempBallused;
            GameManager.instance.balls[i].TempBallused = 0;
        }
    }
}
