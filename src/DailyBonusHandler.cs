/*
 * Drives a five-day daily bonus panel built on the timed bonus logic of the base class. On enable
 * it either shows the panel at once, when opened from the home page, or, after a short delay,
 * reads the button labels written by UpdateUI to decide whether to show or hide it. UpdateUI turns
 * each day's status into labels, colours, sprites and countdown text, and the claim and close
 * handlers act on those same days. Closing stores claim state and remaining time on the game
 * manager, gives input back to the screen manager, turns off the panel's event system and asks an
 * active home screen to refresh its bonus status.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DailyBonusHandler : TimedBonusHandler
{

    /// <summary>
    /// Each per-day array is indexed in step with _DailyBonus, so each needs at least as many
    /// entries as _DailyBonus; CheckDailyBonus and OnButtonClick also index days 0 to 4 directly.
    /// </summary>
    public Button[] _Button;
    public Text[] _ButtonText;
    public Text[] _TimetTextt;
    public Text[] _AvailableInfo;
    public Text[] _ClaimValue;
    public Text[] DayHeading;
    public Image[] _BoxBG;
    /// <summary>
    /// OnButtonClick returns early while this object is inactive, and UpdateUI changes button
    /// interactability only while it is active.
    /// </summary>
    public EventSystem _EventSystem;
    public Color _TextColorOnDisable;
    public Color _ClaimedBGcolor;
    /// <summary>
    /// Copied in Awake from the first button label before any restyling, then reused for Available
    /// headings and for button images outside the Claimed state.
    /// </summary>
    Color DefaultColor;

    public Image FadeImage;
    public Image ClaimImage;

    public GameObject Panel;
    public GameObject Alpha;

    /// <summary>
    /// When true, OnEnable shows the panel without checking labels; Escape and the close button set
    /// it back to false.
    /// </summary>
    public bool isFromHomePage;

    public Vector3 Panelpos;
    public Vector3 Alphapos;

    void Awake()
    {
        DefaultColor = _ButtonText[0].gameObject.GetComponent<Text>().color;
    }

    void OnEnable()
    {
        Init();

        if (!isFromHomePage)
        {
            // CheckDailyBonus decides from label text that UpdateUI sets, so it is started after a
            // 0.02 second delay instead of straight away.
            Invoke("CheckDailyBonus", 0.02f);
        }
        else
        {
            Panel.SetActive(true);
            Alpha.SetActive(true);
            GameManager.instance.screenManager.DisableInput();
        }
    }
    /// <summary>
    /// Only the world-space y of the panel and the backdrop is set to 160; x and z keep their
    /// values.
    /// </summary>
    public void Returntopos()
    {
        Vector3 pos = Panel.GetComponent<RectTransform>().position;
        pos.y = 160f;
        Panel.GetComponent<RectTransform>().position = pos;
        Vector3 pos1 = Alpha.GetComponent<RectTransform>().position;
        pos1.y = 160f;
        Alpha.GetComponent<RectTransform>().position = pos1;
    }
    /// <summary>
    /// Each pass overwrites the previous one, so the object's active state ends up matching the
    /// last day's button.
    /// </summary>
    void checkit()
    {
        for (int i = 0; i < _DailyBonus.Length; i++)
        {
            if (_Button[i].interactable == true)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Walks the day labels in order and stops at the first one that is not Claimed. If that label
    /// reads Claim, the panel and backdrop are shown and screen input disabled; if it reads Locked,
    /// ChangePos hides them. If all five read Claimed, the panel is shown. Any other text leaves
    /// things as they are. Example: Claimed, Claimed, Claim, Locked, Locked shows the panel, while
    /// Claimed, Locked, Locked, Locked, Locked hides it.
    /// </summary>
    void CheckDailyBonus()
    {
        if (_ButtonText[0].text == "Claimed")
        {
            if (_ButtonText[1].text == "Claimed")
            {
                if (_ButtonText[2].text == "Claimed")
                {
                    if (_ButtonText[3].text == "Claimed")
                    {
                        if (_ButtonText[4].text == "Claimed")
                        {
                            Panel.SetActive(true);
                            Alpha.SetActive(true);
                            GameManager.instance.screenManager.DisableInput();
                        }
                        else if(_ButtonText[4].text == "Claim")
                        {
                            Panel.SetActive(true);
                            Alpha.SetActive(true);
                            GameManager.instance.screenManager.DisableInput();
                        }
                        else if(_ButtonText[4].text == "Locked")
                        {
                            ChangePos();
                        }
                    }
                    else if(_ButtonText[3].text == "Locked")
                    {
                        ChangePos();
                    }
                    else if (_ButtonText[3].text == "Claim")
                    {
                        Panel.SetActive(true);
                        Alpha.SetActive(true);
                        GameManager.instance.screenManager.DisableInput();
                    }
                }
                else if(_ButtonText[2].text == "Locked")
                {
                    ChangePos();
                }
                else if (_ButtonText[2].text == "Claim")
                {
                    Panel.SetActive(true);
                    Alpha.SetActive(true);
                    GameManager.instance.screenManager.DisableInput();
                }
            }
            else if(_ButtonText[1].text == "Locked")
            {
                ChangePos();
            }
            else if (_ButtonText[1].text == "Claim")
            {
                Panel.SetActive(true);
                Alpha.SetActive(true);
                GameManager.instance.screenManager.DisableInput();
            }
        }
        else if(_ButtonText[0].text == "Claim")
        {
            Panel.SetActive(true);
            Alpha.SetActive(true);
            GameManager.instance.screenManager.DisableInput();
        }
        
    }

    /// <summary>
    /// Reverses the show branches of CheckDailyBonus and OnEnable by hiding panel and backdrop and
    /// enabling screen-manager input again.
    /// </summary>
    public void ChangePos()
    {
        Panel.SetActive(false);
        Alpha.SetActive(false);
        GameManager.instance.screenManager.EnableInput();
    }
    /// <summary>
    /// Turning the event system on here is what lets OnButtonClick act and lets UpdateUI change
    /// interactability.
    /// </summary>
    void DisableScreenManagers()
    {
        GameManager.instance.screenManager.DisableInput();
        if (_EventSystem != null)
        {
            _EventSystem.gameObject.SetActive(true);
        }
    }
    void Update()
    {
            // Escape runs the same close sequence as the close button, each time it is pressed
            // while this component updates, whether or not the panel is showing.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SetTimerForAnimation();
                ChangePos();
                SoundManager.instance.ClickSound();
                isFromHomePage = false;
            }
    }
    public void OnButtonClick()
    {
        Debug.Log(_EventSystem.gameObject.activeSelf);
        // Clicks are ignored while the panel's event system is inactive, as SetTimerForAnimation
        // leaves it on close.
        if (!_EventSystem.gameObject.activeSelf)
            return;
        // The button is identified by the name of the object currently selected in the current
        // event system; any name not listed below does nothing.
        var ButtonName = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name;
        switch (ButtonName)
        {
            case "DayOneButton":
                // Each day button marks its index claimed through the base class, then adds that
                // day's BonusValue to the coins; with _DailyBonus[0].BonusValue at 50,
                // DayOneButton adds 50 coins.
                ClaimButtonClicked(0);
                GameManager.instance.Coins += _DailyBonus[0].BonusValue;
                SoundManager.instance.UnlockSound();
                break;
            case "DayTwoButton":
                ClaimButtonClicked(1);
                GameManager.instance.Coins += _DailyBonus[1].BonusValue;
                SoundManager.instance.UnlockSound();
                break;
            case "DayThreeButton":
                ClaimButtonClicked(2);
                GameManager.instance.Coins += _DailyBonus[2].BonusValue;
                SoundManager.instance.UnlockSound();
                break;
            case "DayFourButton":
                ClaimButtonClicked(3);
                GameManager.instance.Coins += _DailyBonus[3].BonusValue;
                SoundManager.instance.UnlockSound();
                break;
            case "DayFiveButton":
                ClaimButtonClicked(4);
                GameManager.instance.Coins += _DailyBonus[4].BonusValue;
                SoundManager.instance.UnlockSound();
                break;
            case "CloseButton":
                // Claim state and timing are stored before ChangePos re-enables input and hides
                // the panel.
                SetTimerForAnimation();
                ChangePos();
                SoundManager.instance.ClickSound();
                isFromHomePage = false;
                break;
        }
    }

    protected override IEnumerator UpdateUI()
    {
        // With the event system inactive, buttons keep whatever interactable state they had before
        // this pass.
        for (int i = 0; i < _DailyBonus.Length; ++i)
        {
            switch (_DailyBonus[i].BonusStatus)
            {
                case DailyBonusStatus.Available:
                    {
                        if (_EventSystem.gameObject.activeSelf)
                        {
                            _Button[i].interactable = true;
                        }
                        // A null info entry skips both the info text and the timer for that day;
                        // the NextToUnlLock case has no null check and needs the entry set.
                        if (_AvailableInfo[i] != null)
                        {
                            _TimetTextt[i].gameObject.SetActive(true);
                            // Only hours, minutes and seconds of the base timeSpan are shown, so a
                            // span of one day and two hours prints 02:00:00.
                            _TimetTextt[i].text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                            _AvailableInfo[i].gameObject.SetActive(true);
                            _AvailableInfo[i].text = "Available for";
                            _TimetTextt[i].text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                        }
                        // CheckDailyBonus compares against these exact label strings, so any
                        // change to the wording must be matched there.
                        _ButtonText[i].text = "Claim";
                       DayHeading[i].gameObject.GetComponent<Text>().color = DefaultColor;
                        _Button[i].GetComponent<Image>().color = DefaultColor;
                        _ClaimValue[i].gameObject.SetActive(true);
                        _ClaimValue[i].text = _DailyBonus[i].BonusValue.ToString();
                        _BoxBG[i].sprite = ClaimImage.sprite;
                        break;
                    }
                case DailyBonusStatus.Claimed:
                    {
                        if (_EventSystem.gameObject.activeSelf)
                        {
                            _Button[i].interactable = false;
                        }

                        if (_AvailableInfo[i] != null)
                        {
                            _AvailableInfo[i].gameObject.SetActive(false);
                            _TimetTextt[i].gameObject.SetActive(false);
                        }
                        _ButtonText[i].text = "Claimed";
                        DayHeading[i].gameObject.GetComponent<Text>().color = _TextColorOnDisable;
                        _ClaimValue[i].gameObject.SetActive(false);
                        _BoxBG[i].sprite = FadeImage.sprite;
                        _Button[i].GetComponent<Image>().color = _ClaimedBGcolor;
                        break;
                    }
                case DailyBonusStatus.NextToUnlLock:
                    {
                        if (_EventSystem.gameObject.activeSelf)
                        {
                            _Button[i].interactable = false;
                        }
                        _TimetTextt[i].gameObject.SetActive(true);
                        _TimetTextt[i].text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
                        _AvailableInfo[i].gameObject.SetActive(true);
                        _AvailableInfo[i].text = "Available In";
                        _ButtonText[i].text = "Locked";
                        DayHeading[i].gameObject.GetComponent<Text>().color = _TextColorOnDisable;
                        _Button[i].GetComponent<Image>().color = DefaultColor;
                        _ClaimValue[i].gameObject.SetActive(false);
                        _BoxBG[i].sprite = FadeImage.sprite;
                        break;
                    }
                case DailyBonusStatus.Locked:
                    {
                        if (_EventSystem.gameObject.activeSelf)
                        {
                            _Button[i].interactable = false;
                        }
                        if (_AvailableInfo[i] != null)
                        {
                            _AvailableInfo[i].gameObject.SetActive(false);
                            _TimetTextt[i].gameObject.SetActive(false);
                        }
                        _ButtonText[i].text = "Locked";
                        DayHeading[i].gameObject.GetComponent<Text>().color = _TextColorOnDisable;
                        _Button[i].GetComponent<Image>().color = DefaultColor;
                        _ClaimValue[i].gameObject.SetActive(false);
                        _BoxBG[i].sprite = FadeImage.sprite;
                        break;
                    }
                default:
                    break;
            }
        }

        // The method contains no yield, so the styling above runs at once when UpdateUI is called,
        // before the base enumerator is handed back.
        return base.UpdateUI();
    }



    void SetTimerForAnimation()
    {
        // _isClaimed ends up true only when no day is Available at this moment.
        bool isAnyAvailable = false;
        for (int i = 0; i < _DailyBonus.Length; ++i)
        {
            if (_DailyBonus[i].BonusStatus == DailyBonusStatus.Available)
            {
                isAnyAvailable = true;
            }
        }

        if (isAnyAvailable)
        {
            GameManager.instance._isClaimed = false;
        }
        else
        {
            GameManager.instance._isClaimed = true;
        }
        // Time.time gives seconds since startup; it is stored with RemainingTimeToUnlock from the
        // base class.
        GameManager.instance._TimeatBonuspageclosed = Time.time;
        GameManager.instance._RemainingTimeforBonus = RemainingTimeToUnlock;
        GameManager.instance.screenManager.EnableInput();
        if (_EventSystem != null)
        {
            _EventSystem.gameObject.SetActive(false);
        }

        // GameObject.Find locates only active objects by name, so the refresh happens only when an
        // active object named HomeScreen exists; the search is run a second time to reach it.
        if (GameObject.Find("HomeScreen") != null)
        {
            GameObject.Find("HomeScreen").GetComponent<HomeScrenGUIItemsManager>().CheckDailyBonusStatus();
        }
    }

}
