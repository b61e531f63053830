/*
 * Builds a score card for the current player from child text objects named by player, frame and
 * shot, then fills them from the player's recorded frames. Awake finds children such as 1_3_2
 * (player 1, frame 3, shot 2) and 1_t_3 (frame 3 total), collects them in order into one
 * UIScoreManager, then writes the shot strings and final totals and fades in the latest shot.
 * Practice games skip all of this and only set the skip prompt. A tap or the back button skips the
 * cleaner process.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreCardGUIItemsManager : GUIItemsManager {
    public List<UIScoreManager> uiScore;
    public GUIItemText[] text;
    public List<GUIItemText> playerNames = new List<GUIItemText>();

    void Awake() {
        text[0].GetComponent<GUIText>().text = "TAP TO SKIP";
        text[1].GetComponent<GUIText>().text = "TAP TO SKIP";
        if (GameManager.instance.Game.gameSubType == GameSubType.Practice)
            return;

        Transform _transform = null;
        // Only one UIScoreManager is added, so the inner loop runs for player 1 only.
        uiScore = new List<UIScoreManager>();
        GUIItemText _text;
        int fr = 0;
        int di = 0;

        UIScoreManager score = new UIScoreManager();
        uiScore.Add(score);
        // Shot labels are appended in frame order, up to three per frame, so a list index is a
        // running shot count rather than a frame index. A missing child simply shortens the list.
        for (fr = 1; fr <= GameManager.instance.CurrentPlayer.maxFrames; fr++) {
            for (di = 1; di <= uiScore.Count; di++) {
                //Firest-ball
                _transform = transform.Find(di + "_" + fr + "_1");//1_1_1 // PLAYER_FRAME_SHOT
                if (_transform != null) {
                    _text = _transform.GetComponent<GUIItemText>();
                    if (_text != null) {
                        uiScore[di - 1].shotScores.Add(_text);//For Score
                    }
                }
                //Second-ball
                _transform = transform.Find(di + "_" + fr + "_2");
                if (_transform != null) {
                    _text = _transform.GetComponent<GUIItemText>();
                    if (_text != null) {
                        uiScore[di - 1].shotScores.Add(_text);//For Score
                    }
                }


                // A third shot label exists only for frames that have one, such as a final frame.
                _transform = transform.Find(di + "_" + fr + "_3");
                if (_transform != null) {
                    _text = _transform.GetComponent<GUIItemText>();
                    if (_text != null) {
                        uiScore[di - 1].shotScores.Add(_text);//For Score
                    }
                }
                _transform = transform.Find(di + "_t_" + fr);
                if (_transform != null) {
                    _text = _transform.GetComponent<GUIItemText>();
                    if (_text != null) {
                        uiScore[di - 1].totalScores.Add(_text);//For Score
                    }
                }
            }
        }

        // shotDisplayIndex walks the flat shotScores list across frames; e.g. frames showing 2, 2
        // and 3 shots fill indexes 0 to 6.
        int shotDisplayIndex = 0;
        for (fr = 0; fr < GameManager.instance.CurrentPlayer.frames.Count; fr++) {
            // Totals are written only for frames that have a final total, so unfinished frames
            // keep their existing label text.
            if (fr < GameManager.instance.CurrentPlayer.finalTotalScoreList.Count) {//final score
                uiScore[uiScore.Count - 1].totalScores[fr].GetComponent<GUIText>().text = GameManager.instance.CurrentPlayer.finalTotalScoreList[fr];
            }
            for (di = 0; di < GameManager.instance.CurrentPlayer.frames[fr].shotScoreToDisplay.Count; di++) {
                uiScore[uiScore.Count - 1].shotScores[shotDisplayIndex].GetComponent<GUIText>().text = GameManager.instance.CurrentPlayer.frames[fr].shotScoreToDisplay[di];
                shotDisplayIndex++;
            }
        }

        // Highlights the most recent shot. If the last filled label is empty, the label before it
        // fades instead.
        if (shotDisplayIndex - 1 >= 0) {
            if (uiScore[uiScore.Count - 1].shotScores[shotDisplayIndex - 1].GetComponent<GUIText>().text != string.Empty) {
                uiScore[uiScore.Count - 1].shotScores[shotDisplayIndex - 1].gameObject.AddComponent<UIFade>();
                uiScore[uiScore.Count - 1].shotScores[shotDisplayIndex - 1].gameObject.GetComponent<UIFade>().Init(2.0f, UIFade.ItemType.TextType, new Color(.99609375f, .3515625f, .000000f, 1f));

            }
            else {
                uiScore[uiScore.Count - 1].shotScores[shotDisplayIndex - 2].gameObject.AddComponent<UIFade>();
                uiScore[uiScore.Count - 1].shotScores[shotDisplayIndex - 2].gameObject.GetComponent<UIFade>().Init(2.0f, UIFade.ItemType.TextType, new Color(.99609375f, .3515625f, .000000f, 1f));
            }
        }

        // The name is cut to at most three characters, e.g. "Alexander" becomes "Ale". An empty
        // name leaves the label unchanged.
        int nameLength = GameManager.instance.CurrentPlayer.playerName.Length;
        if (nameLength > 0) {
            playerNames[0].GetComponent<GUIText>().text = GameManager.instance.CurrentPlayer.playerName.Substring(0, (nameLength >= 3) ? 3 : nameLength);
        }
    }
    void Start() {
        Init();
    }

    void Update() {
        checkUserButtonInput();
    }

    public override void OnSelectedEvent(GUIItem item) {
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) {
            SoundManager.instance.ClickSound();
            if (item.name == "TapButton") {
                // A tap removes the replay and skips the cleaner process.
                InputControl.GetInstance().RemoveReplay();
                CleanerController.instance.SkipCleanerProcess();
            }
        }
    }
    /// <summary>
    /// Back skips the cleaner process without removing the replay or playing the click sound.
    /// </summary>
    public override void OnBackButton(string pString) {
        CleanerController.instance.SkipCleanerProcess();
    }
}
