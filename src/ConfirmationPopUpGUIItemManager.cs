/*
 * Runs a modal confirmation pop-up for one of three cases chosen by confiramtionType: quitting a
 * game, turning on the video recorder, or unlocking a ball with coins or rewarded video ads. Start
 * fills the ball panel for the unlock case. Button presses and the back button then write a marker
 * into the shared screenManager.userdata string and switch State to Exiting. When the exit ends,
 * managerExitCallBack reads that string: empty means only re-enable input, otherwise it loads the
 * next screen or resumes gameplay, and it then destroys the pop-up. Coin and video counts live on
 * GameManager's ball list at _ballindex and are mirrored into the shop and ball-selection pages
 * when those exist.
 */
using UnityEngine;

public class ConfirmationPopUpGUIItemManager : GUIItemsManager {
    public enum ConfirmationType { UnlockBall, Quit, Recorder }
    /// <summary>
    /// Every handler in this class switches on this value, and the ball and coin widgets are only
    /// filled or hidden when it is UnlockBall.
    /// </summary>
    public ConfirmationPopUpGUIItemManager.ConfirmationType confiramtionType;

    public GUIItemText displayHeadingText;
    public GUIText _Freeball, _Ballweight, _Ballcost, _AvailableCoins, _NotenoughCoins, _AvailableBalls, _RemainingVideos, _WatchedVideos;
    public GUITexture _BallTexture;
    /// <summary>
    /// Records which ad button started the pending video request, so VideoAdsCallBack knows whether
    /// to pay coins (true) or credit the selected ball (false).
    /// </summary>
    bool mbfreecoins;
    GameManager _Gamemanager;
    /// <summary>
    /// Set in Start to the most recently started pop-up; nothing in this class clears it.
    /// </summary>
    public static ConfirmationPopUpGUIItemManager _instance;

    void Start() {
        // Cached first because every setup step below reads it.
        _Gamemanager = GameManager.instance;
        Init();
        _instance = this;
        // Hides the not-enough-coins label when the pop-up opens; it reappears only briefly after
        // a failed Unlock press.
        DeactivateCoinsinfo();
        Settextandtexture();
        switch (confiramtionType) {
            case ConfirmationType.Quit:
                break;
            case ConfirmationType.Recorder:
                displayHeadingText.GetComponent<GUIText>().text = "To RECORD and SHARE VIDEOS,the graphics quality\nof the game would need to be reduced.";
                break;
            case ConfirmationType.UnlockBall:
                break;
        }
    }

    /// <summary>
    /// Back acts like No for Quit and UnlockBall by clearing userdata, so managerExitCallBack only
    /// re-enables input. For Recorder the game resumes here when the pop-up was opened from
    /// gameplay, but userdata is left unchanged for the exit callback.
    /// </summary>
    public override void OnBackButton(string pString) {
        switch (confiramtionType) {
            case ConfirmationType.Quit:
                _Gamemanager.screenManager.userdata = string.Empty;
                break;

            case ConfirmationType.Recorder:
                if (_Gamemanager.screenManager.userdata == "GamePlay") {
                    EventManager.instance.GameResumeTrigger();
                }
                break;

            case ConfirmationType.UnlockBall:
                _Gamemanager.screenManager.userdata = string.Empty;
                break;
        }
        // managerExitCallBack is attached before State is set to Exiting, and it runs the
        // follow-up once exiting completes.
        onExitCompleteCallBack = new actionComplete(managerExitCallBack);
        State = eGUI_ITEMS_MANAGER_STATE.Exiting;
        // Re-enables the current screen's GUIItemsManager component straight away, without waiting
        // for the exit to finish.
        _Gamemanager.screenManager.mcurGUIItemsManager.enabled = true;
    }


    public override void OnSelectedEvent(GUIItem item) {
        // Presses count only while meState is Settled, so a second press after State has moved to
        // Exiting does nothing.
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
            SoundManager.instance.ClickSound();
            if (item.name == "YesButton") {
                switch (confiramtionType) {
                    case ConfirmationType.Quit:
                        // A non-empty userdata makes managerExitCallBack take the Quit branch and
                        // load HomeScreen.
                        _Gamemanager.screenManager.userdata = "HomeScreen";
                        break;
                    case ConfirmationType.Recorder:
                        // If the screen behind is the settings screen, it turns the recorder on
                        // itself. Otherwise 1 is stored under the Recorder key, and
                        // GamePlayGUIItemsManager then plays the last recording instead of asking
                        // again.
                        SettingGUIItemsManager _Current =        _Gamemanager.screenManager.mcurGUIItemsManager.GetComponent<SettingGUIItemsManager>();
                        if(_Current != null)
                        {
                            _Current.ActivateRecorder();
                        }
                        else
                        {
                        EventManager.instance.DataStorage("Recorder", 1, false);
                        }
                        break;
                }

                // Every Yes clears TempBallused on all balls, whatever the type. Without this,
                // SelectBallGUIItemsManager.SetBallUsedState would add those counts back to
                // ballavailability.
                for (int i = 0; i < _Gamemanager.balls.Count; i++) {
                    _Gamemanager.balls[i].TempBallused = 0;
                }
                onExitCompleteCallBack = new actionComplete(managerExitCallBack);
                State = eGUI_ITEMS_MANAGER_STATE.Exiting;
            }

            else if (item.name == "NoButton") {
                // No leaves userdata empty for Quit and UnlockBall, so the exit only re-enables
                // input. For Recorder it resumes the paused game when the pop-up was opened from
                // gameplay.
                switch (confiramtionType) {

                    case ConfirmationType.Recorder:
                        if (_Gamemanager.screenManager.userdata == "GamePlay") {
                            EventManager.instance.GameResumeTrigger();
                        }
                        break;

                    case ConfirmationType.UnlockBall:
                        _Gamemanager.screenManager.userdata = string.Empty;
                        break;
                    case ConfirmationType.Quit:
                        _Gamemanager.screenManager.userdata = string.Empty;
                        break;
                }
                onExitCompleteCallBack = new actionComplete(managerExitCallBack);
                State = eGUI_ITEMS_MANAGER_STATE.Exiting;
            }
            else if (item.name == "VideoButton") {
                // false marks this as a ball video, so a successful ad adds free balls and counts
                // toward unlocking.
                mbfreecoins = false;
                // The result arrives later in VideoAdsCallBack, and the pop-up stays open
                // meanwhile.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, VideoAdsCallBack);
            }
            else if (item.name == "Unlock") {
                //for Balls
                if (_Gamemanager.Coins >= _Gamemanager.balls[_Gamemanager._ballindex].cost) {
                    // Example: 500 coins and a cost of 200 leave 300, shown at once. A balance
                    // equal to the cost still passes the check and leaves 0.
                    _Gamemanager.Coins = _Gamemanager.Coins - _Gamemanager.balls[_Gamemanager._ballindex].cost;
                    _AvailableCoins.text = _Gamemanager.Coins.ToString();
                    // The shop's coins are redrawn only while the shop is open.
                    if (ShopGUIItemsManager._instance) {
                        ShopGUIItemsManager._instance.availableCoins.GetComponent<GUIText>().text = string.Empty + GameManager.instance.Coins;
                    }
                    // Marks the ball unlocked, refreshes the other pages and opens the unlocked
                    // pop-up.
                    OnBallUnlocked();
                }
                else {
                    // Shows the not-enough-coins label, and DeactivateCoinsinfo hides it again one
                    // second later.
                    _NotenoughCoins.gameObject.SetActive(true);
                    Invoke("DeactivateCoinsinfo", 1.0f);
                }
            }

            else if (item.name == "BuyCoins") {

            }
            else if (item.name == "VideoButtonForCoins") {

                // true makes a successful ad pay a flat coin reward instead of crediting the ball.
                mbfreecoins = true;
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Video_Ads, string.Empty, VideoAdsCallBack);
            }
        }
    }
    /// <summary>
    /// Runs once the exit finishes. An empty userdata means a cancel, so only input is restored;
    /// otherwise the confirmation type picks the next step.
    /// </summary>
    void managerExitCallBack() {

        if (_Gamemanager.screenManager.userdata == string.Empty) {
            _Gamemanager.screenManager.EnableInput();

        }
        else {
            switch (confiramtionType) {
                case ConfirmationType.Quit:
                    // Quit returns to the home screen, switches the UI camera to elliptical
                    // movement and resets game data. In WiFi and Bluetooth multiplayer it also
                    // sends a QuitGameSession request.
                    _Gamemanager.screenManager.LoadScreen("HomeScreen");
                    _Gamemanager.SetUICamera(CameraMovementType.elliptical, true);
                    _Gamemanager.ResetData();

                    switch (_Gamemanager.Game.gameType) {
                        case GameType.SinglePlayer:
                            break;

                        case GameType.MultiPlayer:

                            // Payload is the heading and subheading joined by an underscore, e.g.
                            // "A" and "B" give "A_B".
                            string quitRequest = _Gamemanager.sessionForceQuitHeading + "_" + _Gamemanager.sessionForceQuitSubHeading;

                            switch (_Gamemanager.Game.gameSubType) {

                                case GameSubType.OnDevice:
                                    break;
                                case GameSubType.CashPlay:
                                    break;
                                case GameSubType.WiFi:
                                    MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession, quitRequest, null);
                                    break;
                                case GameSubType.BlueTooth:
                                    MultiplayerCommunicator.Instance.SendRequest(eMULTIPLAYER_REQ_TYPE.QuitGameSession, quitRequest, null);
                                    break;
                            }
                            break;
                    }
                    break;

                case ConfirmationType.UnlockBall:
                    // UnlockBall with userdata set goes to the shop and logs an analytics event
                    // naming the mode the player came from.
                    _Gamemanager.screenManager.LoadScreen("ShopScreen");
                    switch (_Gamemanager.Game.gameSubType) {
                        case GameSubType.Practice:
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ShopRedirect_BallSelection_Practice", null);
                            break;
                        case GameSubType.Exhibition:
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ShopRedirect_BallSelection_Exhibition", null);
                            break;
                        case GameSubType.Tournament:
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ShopRedirect_BallSelection_Tournament", null);
                            break;
                        case GameSubType.WiFi:
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ShopRedirect_BallSelection_WiFi", null);
                            break;
                        case GameSubType.OnDevice:
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ShopRedirect_BallSelection_2Players", null);
                            break;
                        case GameSubType.BlueTooth:
                            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ShopRedirect_BallSelection_Bluetooth", null);
                            break;
                    }
                    break;
                case ConfirmationType.Recorder:
                    // Recorder re-enables input and, if the pop-up was opened from gameplay,
                    // clears the marker and resumes the game.
                    _Gamemanager.screenManager.EnableInput();
                    if (_Gamemanager.screenManager.userdata == "GamePlay") {
                        _Gamemanager.screenManager.userdata = string.Empty;
                        EventManager.instance.GameResumeTrigger();
                    }

                    break;
            }
        }
        // The pop-up object is destroyed on every exit path, so fields such as mbfreecoins never
        // carry over to the next opening.
        Destroy(gameObject);
    }
    /// <summary>
    /// Called from Start and through Invoke after a failed unlock. It acts only for UnlockBall and
    /// skips when the label is not assigned.
    /// </summary>
    void DeactivateCoinsinfo() {
        if (confiramtionType == ConfirmationType.UnlockBall) {
            if (_NotenoughCoins) {
                _NotenoughCoins.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Each successful ad adds freeballonwatchvideo to ballavailability and counts one watch. The
    /// ball unlocks when the count equals _RequiredVideoToUnlock; e.g. with 3 required, the third
    /// watched ad unlocks it. A coin video (mbfreecoins) pays a flat 50 coins instead, saved at once.
    /// </summary>
    void VideoAdsCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus) {
        // Only the exact string "true" counts as success; any other status leaves coins and ball
        // data unchanged.
        if (receivedStatus == "true" && mbfreecoins) {
            _Gamemanager.Coins = _Gamemanager.Coins + 50;
            _AvailableCoins.text = _Gamemanager.Coins.ToString();
            _Gamemanager.SaveBallDataandcoins();
        }
        else if (receivedStatus == "true") {
            int currentvalue = _Gamemanager.balls[_Gamemanager._ballindex].ballavailability;
            int value2 = _Gamemanager.balls[_Gamemanager._ballindex].freeballonwatchvideo;

            _Gamemanager.balls[_Gamemanager._ballindex].ballavailability = currentvalue + value2;
            _Gamemanager.balls[_Gamemanager._ballindex]._VideoWatched += 1;
            // The test is equality, so a ball whose count is already past _RequiredVideoToUnlock
            // only has its labels refreshed.
            if (_Gamemanager.balls[_Gamemanager._ballindex]._RequiredVideoToUnlock == _Gamemanager.balls[_Gamemanager._ballindex]._VideoWatched) {
                _Gamemanager.balls[_Gamemanager._ballindex].isLocked = false;
                OnBallUnlocked();
            }
            else {
                // Below the target, the labels here and on any open selection or shop page are
                // refreshed to show progress.
                UpdateBallsValues();
            }
        }
    }
    /// <summary>
    /// Fills the unlock panel from the selected ball. It returns at once for the other types and
    /// leaves those widgets untouched.
    /// </summary>
    void Settextandtexture() {
        if (confiramtionType != ConfirmationType.UnlockBall) {
            return;
        }
        _Freeball.text = _Gamemanager.balls[_Gamemanager._ballindex].freeballonwatchvideo.ToString();
        UpdateBallsValues();
        _Ballcost.text = _Gamemanager.balls[_Gamemanager._ballindex].cost.ToString();
        // Weight is shown with an " lbs" suffix, e.g. 14 becomes "14 lbs".
        _Ballweight.text = _Gamemanager.balls[_Gamemanager._ballindex].weight.ToString()+" lbs";
        _BallTexture.texture = _Gamemanager.balls[_Gamemanager._ballindex].ball;
        _AvailableCoins.text = _Gamemanager.Coins.ToString();
    }
    void UpdateBallsValues() {
        // Example: with 3 required and 1 watched, remaining shows "2" and progress shows "1/3".
        int remaining = _Gamemanager.balls[_Gamemanager._ballindex]._RequiredVideoToUnlock - _Gamemanager.balls[_Gamemanager._ballindex]._VideoWatched;
        _RemainingVideos.text = remaining.ToString();
        _WatchedVideos.text = _Gamemanager.balls[_Gamemanager._ballindex]._VideoWatched.ToString() + "/" + _Gamemanager.balls[_Gamemanager._ballindex]._RequiredVideoToUnlock.ToString();
        _AvailableBalls.text = _Gamemanager.balls[_Gamemanager._ballindex].ballavailability.ToString();
        // The selection page and the shop are refreshed only when GameManager holds a reference to
        // them.
        if (_Gamemanager._CurrentBallSelectionPage) {
            _Gamemanager._CurrentBallSelectionPage.UpdateTextandTexture();
        }
        if (_Gamemanager._shop) {
            _Gamemanager._shop.UpdateTextandTexture();

        }
    }

    void OnBallUnlocked() {
        // Input is disabled before the unlocked pop-up loads on the sub-sub screen manager. The
        // ball's free-ball count is reset to 0 once it is unlocked.
        _screenManager.DisableInput();
        _Gamemanager.balls[_Gamemanager._ballindex].isLocked = false;
        _Gamemanager.balls[_Gamemanager._ballindex].ballavailability = 0;
        if (_Gamemanager._CurrentBallSelectionPage) {
            _Gamemanager._CurrentBallSelectionPage.UpdateTextandTexture();
        }
        if (_Gamemanager._shop) {
            _Gamemanager._shop.UpdateTextandTexture();

        }
        _Gamemanager.subSubScreenManager.LoadScreen("UnlockedPopUP");
    }
    /// <summary>
    /// Public way to close the pop-up as a cancel. It empties userdata so managerExitCallBack only
    /// re-enables input.
    /// </summary>
    public void CallExit() {
        _Gamemanager.screenManager.userdata = string.Empty;
        onExitCompleteCallBack = new actionComplete(managerExitCallBack);
        State = eGUI_ITEMS_MANAGER_STATE.Exiting;
    }
}
