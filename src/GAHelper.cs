/*
 * Sends game analytics from startup and from store and gameplay events. Awake compares the
 * daily-report timestamp stored in PlayerPrefs with the current time and sets IsNextDay when a
 * full day has passed. Start then logs which platform the game runs on and, if IsNextDay is set,
 * sends the daily record, distance, best-city and time-ratio reports. While enabled, the component
 * listens for car purchases and session starts. A purchase reports the car's shop position with
 * elapsed time, and a session start reports whether the run had checkpoint time. ReportRetention
 * and ReportOnceASession are public and are not called from within this class.
 */
using UnityEngine;
using System;
using System.Globalization;
using CarDefinitions;
using SelbeDor;

public class GAHelper : SA_Singleton<GAHelper> 
{
    private const string LAST_TIME_ONCE_DAY_REPORTED_KEY = "GA_HELPER_LAST_TIME_ONCE_DAY_REPORTED";

    public bool WasEverReported { get { return PlayerPrefs.HasKey(LAST_TIME_ONCE_DAY_REPORTED_KEY); } }

    /// <summary>
    /// Set in CheckIfNextDay during Awake and read in Start; this class never sets it back to
    /// false.
    /// </summary>
    public bool IsNextDay { get; set; }

    /// <summary>
    /// On first read this getter stores the current time, so the key always exists before it is
    /// parsed. Writing uses ToString and reading uses Parse, both in the invariant culture, and the
    /// two must stay symmetric.
    /// </summary>
    private DateTime lastTimeOnceDayReported 
    {
        get 
        { 
            if(!PlayerPrefs.HasKey(LAST_TIME_ONCE_DAY_REPORTED_KEY))
            {
                lastTimeOnceDayReported = DateTime.Now; 
            }

            return DateTime.Parse(PlayerPrefs.GetString(LAST_TIME_ONCE_DAY_REPORTED_KEY), CultureInfo.InvariantCulture); 
        } 
        set { PlayerPrefs.SetString(LAST_TIME_ONCE_DAY_REPORTED_KEY, value.ToString(CultureInfo.InvariantCulture)); } 

    }

    void Awake () 
    {
        // Runs in Awake, before Start, so IsNextDay is settled by the time TryReportOnceADay reads
        // it.
        CheckIfNextDay();
    }

    void Start()
    {
        if(TVFilter.IsRunningOnTV())
        {
            SelbeDor.Other.Platform.TV.LogEvent(); 
        }
        else 
        {
            SelbeDor.Other.Platform.Mobile.LogEvent(); 
        }

        TryReportOnceADay();
    }

    void OnEnable()
    {
        // Each subscription is undone in OnDisable, so a disabled or destroyed helper is not left
        // attached to these static events.
        StoreManager.OnCarBought += ReportCarBought;
        GameplayManager.OnSessionStarted += ReportCheckpointUsage;
    }

    void OnDisable()
    {
        StoreManager.OnCarBought -= ReportCarBought;
        GameplayManager.OnSessionStarted -= ReportCheckpointUsage;
    }

    public void ReportRetention(int days)
    {
        DL.Log(SelbeDor.CA.DEBUG_STRING + "GAHelper ReportRetention");
        string ordinal = CommonMethods.GetSelbeDorOrder(days);
        SelbeDor.PlayerInfo.Retention.Days.LogEvent(ordinal);
    }

    public void ReportOnceASession()
    {
        DL.Log(SelbeDor.CA.DEBUG_STRING + "GAHelper ReportOnceASession");
        SelbeDor.PlayerInfo.Gameplay.SessionTime.LogEvent(PlayerPrefsAdapter.SessionTime);
        // Zeroing after the send means each report carries only the time accumulated since the
        // previous call.
        PlayerPrefsAdapter.SessionTime = 0;
    }

    private void CheckIfNextDay()
    {
        // Example: a timestamp of 10:00 yesterday, checked at 10:00 today, gives TotalDays 1.0 and
        // counts; 09:59 today gives about 0.9993 and does not. On a first run the getter has just
        // stored the current time, so the difference is near zero and no day is flagged.
        if((DateTime.Now - lastTimeOnceDayReported).TotalDays >= 1)
        {
            IsNextDay = true;
            // Restarting from now means the next day is counted 24 hours from this check, not from
            // midnight.
            lastTimeOnceDayReported = DateTime.Now;
        }
    }

    private void TryReportOnceADay()
    {
        if(!WasEverReported)
        {
            lastTimeOnceDayReported = DateTime.Now;
        }

        if(IsNextDay)
        {
            ReportOnceADay();
        }
    }

    private void ReportOnceADay()
    {
        DL.Log(SelbeDor.CA.DEBUG_STRING + "GAHelper ReportOnceADay");
        PlayerPerformance.Record.LogAll(Singleton<PrefsDataFacade>.Instance.GetRecord());
        PlayerPerformance.TotalDistance.LogAll(Singleton<PrefsDataFacade>.Instance.GetTotalDistance());
        // The stored index is zero-based; adding 1 matches the BestSeenCity buckets, which start
        // at 1.
        PlayerPerformance.BestSeenCity.Distribution.LogEvent(PlayerPrefsAdapter.BestCitySawIndex + 1);
        // Rounded percentage of app time spent in gameplay, for example 30 of 120 minutes gives
        // 100 * 30 / 120 = 25.
        PlayerInfo.TimeRatio.GameplayTimeToTotalTime.LogEvent(Mathf.RoundToInt((float)(100d * PlayerPrefsAdapter.TotalGameplayTime.TotalMinutes / PlayerPrefsAdapter.TotalTimeInApp.TotalMinutes)));
    }

    private void ReportCarBought(CarEnum carEnum)
    {
        // Position of the car in the shop order list; List.FindIndex gives -1 when the car is
        // absent.
        int carOrder = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder().FindIndex(x => x == carEnum);
        // The casts truncate toward zero, so 89.9 minutes is sent as 89.
        Economy.CarUnlockTimeWithMenus.CarBought.LogEvent(carOrder, (int)PlayerPrefsAdapter.TotalTimeInApp.TotalMinutes);
        Economy.CarUnlockTimeInGame.CarBought.LogEvent(carOrder, (int)PlayerPrefsAdapter.TotalGameplayTime.TotalMinutes);
    }

    private void ReportCheckpointUsage()
    {
        // VIP accounts are not reported. For other accounts the run is classed by whether
        // checkpoint time is left when the session starts.
        if (!VIP.IsVIPAccount) 
        {
            int carID = Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarIndex(PlayerPrefsAdapter.SelectedCar);

            if(Singleton<PrefabReferences>.Instance.CheckpointsManager.IsCheckpointTimeLeft())
            {
                PlayerInfo.CheckpointUsage.RunWithCheckpoint.LogEvent(carID);
            }
            else 
            {
                PlayerInfo.CheckpointUsage.RunWithoutCheckpoint.LogEvent(carID);
            }
        }
    }
}
