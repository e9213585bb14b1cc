/*
 * Checks that the game's analytics reach the logged Google Analytics hits and that remote config
 * values are parsed, counting "GA event: " lines through Events. Start backdates the stored time
 * of the last once-a-day report before starting the game, which decides whether the daily figures
 * are sent. The remote tests swap in container values through Remote and, where culture matters,
 * switch the current culture for the duration of the check.
 */
using System;
using System.Globalization;
using System.Linq;
using CarDefinitions;
using SelbeDor;
using UnityEngine;
using Xunit;

public class AnalyticsTests : GameTest
{
    static void Start(double daysAgo)
    {
        // Stored in the invariant format the test later parses back; daysAgo under 1 keeps the
        // daily report from being due, while 1.5 makes it due.
        PlayerPrefs.SetString("GA_HELPER_LAST_TIME_ONCE_DAY_REPORTED", DateTime.Now.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture));
        GameScenes.Start();
    }

    [Fact]
    public void EveryHitReachesGoogleAnalytics()
    {
        GameScenes.Start();
        var a = Find<CrossPlatformAnalytics>();
        a.StartSession();
        a.DispatchHits();
        a.LogItem("t", "Car", "sku", "cars", 1.5, 2);
        a.LogItem("t", "Car", "sku", "cars", 1.5, 2, "EUR");
        a.LogTransaction("t", "store", 3, 0.5, 1);
        a.LogTransaction("t", "store", 3, 0.5, 1, "EUR");
        a.LogEvent("C", "A", "L", 7);
        // A trailing "\n" marks hits logged without a currency, so each is matched on its own line
        // rather than as the start of the EUR hit with the same fields.
        foreach (string hit in new[] { "GA session start", "GA dispatch hits", "GA item: t/Car/sku/cars/1.5/2\n", "GA item: t/Car/sku/cars/1.5/2/EUR",
            "GA transaction: t/store/3/0.5/1\n", "GA transaction: t/store/3/0.5/1/EUR", "GA event: C/A/L/7" })
            Assert.Contains(hit, Log);
    }

    [Fact]
    public void StartReportsMobileAndNoDailyReportWithinADay()
    {
        Start(0.9);
        // The platform is reported as Mobile here, where GameTest sets LinuxPlayer, and as TV
        // after the tvOS switch in the next test.
        Assert.Equal(1, Events("Other/Platform/Mobile/0"));
        Assert.Equal(0, Events("PlayerPerformance") + Events("PlayerInfo/TimeRatio"));
    }

    [Fact]
    public void TVReportsTheDailyFiguresADayLater()
    {
        Application.platform = RuntimePlatform.tvOS;
        PlayerPrefs.SetInt("PREFS_RECORD", 250);
        PlayerPrefs.SetInt("PREFS_TOTAL_DISTANCE", 100000);
        PlayerPrefsAdapter.BestCitySawIndex = 2;
        PlayerPrefsAdapter.TotalGameplayTime = TimeSpan.FromMinutes(30);
        PlayerPrefsAdapter.TotalTimeInApp = TimeSpan.FromMinutes(120);
        Start(1.5);
        // Each figure is sent both as a range and as an exact label: a record of 250 lands in
        // "200+" and "250", best city index 2 is reported as 3, and 30 of 120 minutes of play
        // gives a ratio of 25.
        foreach (string e in new[] { "Other/Platform/TV/0", "PlayerPerformance/Record/200+/250", "PlayerPerformance/Record/250/250",
            "PlayerPerformance/TotalDistance/>=100000/100000", "PlayerPerformance/TotalDistance/100000+/100000",
            "PlayerPerformance/BestSeenCity/3-3/3", "PlayerInfo/TimeRatio/GameplayTimeToTotalTime/25" })
            Assert.Equal(1, Events(e));
        // The daily report moves the stored time up to now, restarting the one-day wait checked in
        // the test above.
        Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("GA_HELPER_LAST_TIME_ONCE_DAY_REPORTED"))).TotalMinutes < 1);
    }

    [Fact]
    public void SessionTimeIsReportedThenResetAndRetentionByOrdinal()
    {
        GameScenes.Start();
        Engine.Run(3);
        Engine.ApplicationPause(true);
        // Pausing after 3 seconds of play reports a session of 3 and clears the stored session
        // time.
        Assert.Equal(1, Events("PlayerInfo/Gameplay/SessionTime/3"));
        Assert.Equal(0, PlayerPrefsAdapter.SessionTime);
        GAHelper.Instance.ReportRetention(12);
        Assert.Equal(1, Events("PlayerInfo/Retention/12th/0"));
    }

    [Fact]
    public void CarBoughtReportsItsOrderAndWholeMinutes()
    {
        GameScenes.Start();
        Singleton<PrefsDataFacade>.Instance.AddTotalCash(5000);
        Find<StartGameSceneManager>().OnStoreButtonClick();
        Engine.Run(1);
        PlayerPrefsAdapter.TotalTimeInApp = TimeSpan.FromMinutes(90.7);
        PlayerPrefsAdapter.TotalGameplayTime = TimeSpan.FromMinutes(30);
        Find<StoreManager>().BuyCar(CarEnum.Pickup);
        // Time in app of 90.7 minutes is reported as 90, truncated to whole minutes; Pickup counts
        // as the third car.
        Assert.Equal(1, Events("Economy/CarUnlockTimeWithMenus/Car-3rd/90"));
        Assert.Equal(1, Events("Economy/CarUnlockTimeInGame/Car-3rd/30"));
    }

    [Fact]
    public void CheckpointUsageIsReportedPerSessionButNotForVIP()
    {
        GameScenes.Start();
        PlayerPrefsAdapter.SelectedCar = CarEnum.Muscle;
        // Three session starts: one without a checkpoint, one with a checkpoint ending five
        // minutes on, and one as VIP, which reports nothing, so each label appears once.
        GameplayManager.OnSessionStarted();
        PlayerPrefsAdapter.CheckpointEndTime = DateTime.UtcNow.AddMinutes(5);
        GameplayManager.OnSessionStarted();
        VIP.IsVIPAccount = true;
        GameplayManager.OnSessionStarted();
        Assert.Equal(1, Events("PlayerInfo/CheckpointUsage/Car-4th: RunWithoutCheckpoint/0"));
        Assert.Equal(1, Events("PlayerInfo/CheckpointUsage/Car-4th: RunWithCheckpoint/0"));
    }

    [Fact]
    public void ScoreIsSampledToAllThreeLabelsTogether()
    {
        GameScenes.Start();
        UnityEngine.Random.InitState(1);
        for (int i = 0; i < 1000; i++)
            PlayerPerformance.Score.LogAll(37);
        int n = Events("PlayerPerformance/Score/Average/37");
        Assert.InRange(n, 1, 30);
        Assert.Equal(n, Events("PlayerPerformance/Score/30-39/37"));
        Assert.Equal(n, Events("PlayerPerformance/Score/30/37"));
    }

    [Fact]
    public void RemoteValuesAreReadFromTheContainer()
    {
        Remote("AdTimeAfterGameInstalled=1", "AdTimeBetweenAds=2", "LocalNotificationConfig=x", "VipRateOnKeyProp=3.5", "EnableBannerAds=true",
            "InterstitialAfterStartFrequency=4.5", "EnableHouseAds=true", "EnableNotifications=true", "CheckpointDuration=6", "AdmobHeyzapProb=7.5", "PreReleaseMode=true");
        Assert.Equal("1 2 x 3.5 True 4.5 True True 6 7.5 True", string.Join(" ", GTMParameters.AdTimeAfterGameInstalled, GTMParameters.AdTimeBetweenAds,
            GTMParameters.LocalNotificationConfig, GTMParameters.VipRateOnKeyProp, GTMParameters.EnableBannerAds, GTMParameters.InterstitialAfterStartFrequency,
            GTMParameters.EnableHouseAds, GTMParameters.EnableNotifications, GTMParameters.CheckpointDuration, GTMParameters.AdmobHeyzapProb, GTMParameters.PreReleaseMode));
        // The remote numbers use dots whatever the device's locale.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as decimal separator, so values such as 1.2 only come out right if
        // parsing ignores the current culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var car = GTMParameters.CarStatsDB.GetStats(4);
            Assert.Equal("2 15000 150 50 400 200", string.Join(" ", car.CashMultiplier, car.Price, car.FreeGiftValue, car.GiftMinValue, car.GiftMaxValue, car.ScoreRequired));
            Assert.Equal(1.2f, GTMParameters.CarStatsDB.GetStats(1).CashMultiplier);
            Assert.Equal(1600, GTMParameters.CityStatsDB.GetStats(3).Length);
            Assert.Equal(new[] { 0.5f, 0.3f, 0.15f, 0.05f }, GTMParameters.DailyGiftFrequencies.GetFrequencies());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ShortEntriesLeaveNullSlotsBadNumbersGiveNullEmptyStringsLogTheirOwnError()
    {
        // Car entries need six fields and city entries two: the short first entries leave null
        // slots while the full second entries still parse, and one bad gift frequency makes
        // DailyGiftFrequencies null.
        Remote("CarStatsDB=1,0,50,10,100;1.2,1000,60,20,150,50", "CityStatsDB=500;800,25", "DailyGiftFrequencies=0.5;x");
        Assert.Null(GTMParameters.CarStatsDB.GetStats(0));
        Assert.Equal(1000, GTMParameters.CarStatsDB.GetStats(1).Price);
        Assert.Null(GTMParameters.CityStatsDB.GetStats(0));
        Assert.Equal(25, GTMParameters.CityStatsDB.GetStats(1).Speed);
        Assert.Null(GTMParameters.DailyGiftFrequencies);
        // A bad number drops the whole car or city database, while an empty gift string gives an
        // object whose frequencies are null.
        Remote("CarStatsDB=1,x,50,10,100,0", "CityStatsDB=500,y", "DailyGiftFrequencies=");
        Assert.Null(GTMParameters.CarStatsDB);
        Assert.Null(GTMParameters.CityStatsDB);
        Assert.Null(GTMParameters.DailyGiftFrequencies.GetFrequencies());
        // Empty strings give empty, non-null databases and log the parse error checked below.
        Remote("CarStatsDB=", "CityStatsDB=");
        Assert.Null(GTMParameters.CarStatsDB.GetStats(0));
        Assert.Null(GTMParameters.CityStatsDB.GetStats(0));
        Assert.Empty(GTMParameters.CityStatsDB);
        foreach (string db in new[] { "Car Stats DB", "City Stats DB", "Daily Gift Frequencies" })
            Assert.Contains(db + " parse error, remote string empty", Log);
    }
}
