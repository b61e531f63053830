/*
 * Tracks a row of timed bonus slots, keeping their statuses in PlayerPrefs as JSON along with the
 * time of the last claim. Init loads the statuses, checks elapsed time, then starts UpdateUI,
 * which restarts itself about every 0.01 s. On each pass it recomputes the countdown and turns the
 * NextToUnlLock slot Available once BonusTime seconds have passed. Claiming an Available slot
 * stores the current time, marks the slot Claimed, moves the next slot to NextToUnlLock and saves.
 * With no stored claim time, or more than twice BonusTime elapsed, the slots fall back to the
 * first Available and the rest Locked.
 */
using UnityEngine;
using System.Collections;
using System;
using CJSON;

[Serializable]
public class DailyBonus
{
    public string Day;
    public int BonusValue;
    public DailyBonusStatus BonusStatus;
}
public class TimedBonusHandler : MonoBehaviour
{
    [SerializeField]
    protected DailyBonus[] _DailyBonus;
    [SerializeField]
    protected int BonusTime;
    [SerializeField]
    protected float RemainingTimeToUnlock;
    /// <summary>
    /// Index of the slot being claimed; OnClaim reads it, so it has to be set before OnClaim runs.
    /// </summary>
    protected int _ClaimId;
    protected System.TimeSpan timeSpan;
    protected string timeText;
    private string strLastSavedDate;

    void Start()
    {
        Init();
    }

    protected void Init()
    {
        // Saved statuses load first, so CheckBonusEligibility can then replace them with defaults
        // when the claim date is missing or too old.
        GetData();
        CheckBonusEligibility();
        StartCoroutine(UpdateUI());
    }

    protected void ClaimButtonClicked(int _CurrentClaimId)
    {
        _ClaimId = _CurrentClaimId;
        OnClaim();
        // Right after a claim, elapsed time is about 0, so with BonusTime 3600 the text reads
        // "01:00:00"; the format shows only hours, minutes and seconds.
        float ElapsedTime = CheckBonusEligibility();
        RemainingTimeToUnlock = BonusTime - ElapsedTime;
        timeSpan = System.TimeSpan.FromSeconds((int)RemainingTimeToUnlock);
        timeText = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    }

    protected virtual IEnumerator UpdateUI()
    {
        // Every slot is visited on each pass, and RemainingTimeToUnlock and timeSpan are shared
        // fields, so the last matching slot in array order sets them.
        for (int i = 0; i < _DailyBonus.Length; i++)
        {
            switch (_DailyBonus[i].BonusStatus)
            {
                case DailyBonusStatus.Available:
                    {
                        float ElapsedTime = CheckBonusEligibility();
                        // An Available slot counts down to 2 * BonusTime, the point where
                        // CheckBonusEligibility resets all slots.
                        RemainingTimeToUnlock = 2 * BonusTime - ElapsedTime;
                        timeSpan = System.TimeSpan.FromSeconds(RemainingTimeToUnlock);
                    }
                    break;
                case DailyBonusStatus.Claimed:
                    break;
                case DailyBonusStatus.NextToUnlLock:
                    {
                        float ElapsedTime = CheckBonusEligibility();
                        RemainingTimeToUnlock = BonusTime - ElapsedTime;
                        timeSpan = System.TimeSpan.FromSeconds(RemainingTimeToUnlock);

                        // With BonusTime 60 and 60 s elapsed, the remaining time is 0, so the slot
                        // becomes Available.
                        if (_DailyBonus[i].BonusStatus == DailyBonusStatus.NextToUnlLock && RemainingTimeToUnlock <= 0)
                        {
                            _DailyBonus[i].BonusStatus = DailyBonusStatus.Available;
                        }
                    }
                    break;
                case DailyBonusStatus.Locked:
                    break;
            }
        }
        // The coroutine ends by starting a new copy of itself instead of looping, so a new pass
        // runs roughly every 0.01 s.
        yield return new WaitForSeconds(0.01f);
        StartCoroutine(UpdateUI());
    }

    public string OnClaim()
    {
        string strResult = "false_1";
        // A slot that is not Available changes nothing and returns "false_1", whatever the claim
        // id.
        if (_DailyBonus[_ClaimId].BonusStatus != DailyBonusStatus.Available) { }
        else
        {
            // The time is written with Convert.ToString and read back with Convert.ToDateTime,
            // both using the current culture's format.
            PlayerPrefs.SetString("DailyBonusLastActivateDate", Convert.ToString(DateTime.Now));
            PlayerPrefs.Save();

            // Claiming slot 2, for example, returns "true_2".
            strResult = "true_" + _ClaimId;
            _DailyBonus[_ClaimId].BonusStatus = DailyBonusStatus.Claimed;
            // On the last slot, NextUnlock equals _ClaimId. The slot just claimed is set back to
            // NextToUnlLock and becomes claimable again after BonusTime.
            int NextUnlock = (_ClaimId + 1) >= _DailyBonus.Length ? _ClaimId : (_ClaimId + 1);
            _DailyBonus[NextUnlock].BonusStatus = DailyBonusStatus.NextToUnlLock;
            // With the date just stored, this returns about 0 and resets nothing.
            CheckBonusEligibility();
            SaveData();
        }
        return strResult;
    }

    public int CheckBonusEligibility()
    {
        strLastSavedDate = PlayerPrefs.GetString("DailyBonusLastActivateDate");
        // With no stored claim date the slots take their defaults and the elapsed time counts as
        // 0.
        if (strLastSavedDate.Equals(string.Empty))
        {
            GetData(true);
            return 0;
        }

        DateTime oldDate = System.Convert.ToDateTime(strLastSavedDate);
        DateTime currDate = System.DateTime.Now;
        TimeSpan difference = currDate.Subtract(oldDate);

        // With BonusTime 100, 150 s elapsed returns 150, while 250 s clears the date, resets the
        // slots and returns 0.
        if ((int)difference.TotalSeconds <= (2 * BonusTime))
        {
            return (int)difference.TotalSeconds;
        }
        else if ((int)difference.TotalSeconds > (2 * BonusTime))
        {
            // Once the date is cleared, later calls take the empty-date branch and keep returning
            // 0 until the next claim.
            PlayerPrefs.SetString("DailyBonusLastActivateDate", string.Empty);
            PlayerPrefs.Save();
            GetData(true);
            return 0;
        }
        else
        {
            return 0;
        }
    }

    private void SaveData()
    {
        JSONObject _AllStatus = new JSONObject();
        JSONObject _BonusStatus = new JSONObject();
        for (int i = 0; i < _DailyBonus.Length; i++)
        {
            // Each slot gets its own {"Status": n} object, appended so the stored array follows
            // slot order.
            _BonusStatus = new JSONObject();
            _BonusStatus.AddField("Status", (int)_DailyBonus[i].BonusStatus);
            _AllStatus.Add(_BonusStatus);
        }

        PlayerPrefs.SetString("DailyBonusStatus", _AllStatus.print());
        PlayerPrefs.Save();
    }

    private void GetData(bool pIsDefaultDataRequired = false)
    {
        if (!pIsDefaultDataRequired)
        {
            JSONObject _AllStatus;
            string _AllStatusString = PlayerPrefs.GetString("DailyBonusStatus");

            // When nothing has been saved, the statuses set in the inspector stay as they are.
            if (_AllStatusString.Equals(string.Empty)) { return; }
            else
            {
                _AllStatus = new JSONObject(_AllStatusString);
                // The saved list is walked by its own length, so it must have no more entries than
                // _DailyBonus.
                for (int i = 0; i < _AllStatus.list.Count; i++)
                {
                    // Each status is stored as the enum's integer value and read back from the
                    // number field.
                    _DailyBonus[i].BonusStatus = (DailyBonusStatus)(int)(_AllStatus[i].GetField("Status").n);
                }
            }
        }
        else
        {
            for (int i = 0; i < _DailyBonus.Length; i++)
            {
                // Defaults: slot 0 is Available and every other slot is Locked.
                if (i == 0)
                {
                    _DailyBonus[i].BonusStatus = DailyBonusStatus.Available;
                }
                else
                {
                    _DailyBonus[i].BonusStatus = DailyBonusStatus.Locked;
                }
            }
        }
    }

    /// <summary>
    /// Statuses are also written on quit and whenever the app pauses, on top of the save after each
    /// claim.
    /// </summary>
    void OnApplicationQuit()
    {
        SaveData();
    }

    void OnApplicationPause(bool pIsPause)
    {
        if (pIsPause)
        {
            SaveData();
        }
    }
}
