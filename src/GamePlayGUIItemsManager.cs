/*
 * Drives the in-game HUD during a throw. It shows a countdown read from InputControl in networked
 * multiplayer, hides pause for cash play, hides replay when recording is unsupported, and handles
 * pause, back, replay and ball-selection presses. Awake registers UpdateScoreInSession on
 * GameManager, so score updates open one of two player display pop-ups. Start renders the pin-view
 * camera for a single frame, and Update refreshes the timer text and polls button input every
 * frame. Pausing stores this screen's name in lastScreen, loads the pause screen that matches the
 * mode and fires the pause event.
 */
using UnityEngine;
using System.Collections;
using System.Timers;
public class GamePlayGUIItemsManager : GUIItemsManager {

    Camera pinViewCamera;
    public GUIItemButton PauseButton;
    public GUIItemButton replayButton;

    public GUIItemImage timerBG;
    public GUIItemText timer;

    /// <summary>
    /// Both are hidden in Awake, but _RemoteObject is only touched when _BoyObject is assigned.
    /// </summary>
    public GameObject _BoyObject;
    public GameObject _RemoteObject;

    private InputControl inputControl;


    void Awake() {
        inputControl = GameManager.instance.GetComponent<InputControl>();
        if (_BoyObject != null)
        {
            _BoyObject.SetActive(false);
            _RemoteObject.SetActive(false);
        }
        // This is an assignment, not +=, so this screen replaces any handler registered earlier.
        GameManager.instance.OnreceiveUpdateScore = UpdateScoreInSession;
        // Without an object named PinViewCamera in the scene, pinViewCamera stays null and Start
        // logs it.
        GameObject pinViewObject = GameObject.Find("PinViewCamera");
        pinViewCamera = pinViewObject == null ? null : pinViewObject.GetComponent<Camera>();

        timer.gameObject.SetActive(false);
        timerBG.gameObject.SetActive(false);
        // The timer is shown in every multiplayer mode except OnDevice.
        if (GameManager.instance.Game.gameType == GameType.MultiPlayer) {
            if (GameManager.instance.Game.gameSubType != GameSubType.OnDevice) {
                timer.gameObject.SetActive(true);
                timerBG.gameObject.SetActive(true);
            }
            if (GameManager.instance.Game.gameSubType == GameSubType.CashPlay) {
                PauseButton.gameObject.SetActive(false);
            }
        }

        // Replay is hidden when the device cannot record video, and always in cash play.
        if (!EveryPlayHandler.Instance.IsVideoRecordingSupport || GameManager.instance.Game.gameSubType == GameSubType.CashPlay) {

            Debug.Log("Video Recording is " + EveryPlayHandler.Instance.IsVideoRecordingSupport + ".. and no REPLAY.. ");
            replayButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Init runs first. The pin-view camera is enabled until the end of the frame so it renders
    /// once, then it is switched off.
    /// </summary>
    IEnumerator Start() {


        Init();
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

        // Mathf.Floor drops the fraction, e.g. 12.7 shows "12". The text is updated even while the
        // timer is hidden.
        timer.GetComponent<GUIText>().text = Mathf.Floor(inputControl.controlTimer) + string.Empty;
        checkUserButtonInput();
    }
    /// <summary>
    /// Uses the same mapping as the pause button, except that CashPlay loads no screen here. The
    /// pause event and click sound fire whether or not a screen was loaded.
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
                        break;
                }
                break;
        }
        EventManager.instance.GamePauseTrigger();
        SoundManager.instance.ClickSound();
    }


    /// <summary>
    /// Once the screen has settled, the click sound plays for any press, including items not
    /// handled below.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item) {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
            SoundManager.instance.ClickSound();
            if (item.name == "PauseButton") {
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
                                // CashPlay is a multiplayer mode but uses the single-player pause
                                // screen here.
                                _screenManager.LoadScreen("Pause4SinglePlayerScreen");
                                break;
                        }
                        break;
                }
                EventManager.instance.GamePauseTrigger();
            }

            else if (item.name == "Replay") {
                Debug.Log("CamRecorder pressed .. ");
                // A stored Recorder value of 0 means the recorder has not been confirmed yet. The
                // game pauses, input is disabled, and the confirmation pop-up opens with userdata
                // "GamePlay" so it can resume play on close. Any other value replays the last
                // recording.
                if (EventManager.instance.DataStorage("Recorder", 0, true) == 0) {
                    Debug.Log("Record New .. ");
                    EventManager.instance.GamePauseTrigger();
                    _screenManager.DisableInput();
                    GameManager.instance.screenManager.userdata = "GamePlay";
                    GameManager.instance.subSubScreenManager.LoadScreen("RecorderConfirmationScreen");
                    ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "Social_VideoShare_EveryPlay", null);
                }
                else {
                    Debug.Log("play the old record.. ");
                    EveryPlayHandler.Instance.PlayLastRecording();
                }
            }
            else if (item.name == "BallSelection") {
                // Hides the gameplay ball and switches the UI camera to target-based movement for
                // ball selection.
                GameManager.instance.gamePlayBall.GetComponent<Renderer>().enabled = false;
                GameManager.instance.SetUICamera(CameraMovementType.targetbased, false);
            }
        }
    }
    void UpdateScoreInSession() {
        // Once Players[1] reaches Players[0]'s frame limit, e.g. frame 10 of 10, the last-display
        // screen loads instead of the normal one.
        if (GameManager.instance.Players[1].frame >= GameManager.instance.Players[0].maxFrames) {
            GameManager.instance.subSubScreenManager.LoadScreen("OtherPlayerLastDisplayScreen");
        }
        else {
            GameManager.instance.subSubScreenManager.LoadScreen("OtherPlayerDisplayScreen");
        }
    }
}
