/*
 * Checks cloud saving of the player's progress against a shared cloud that GameTest clears for
 * each test. Device logs a second client into the same account and can save a state string into
 * the cloud. Cloud reads the stored string back through that client. Local writes cash and
 * distance straight into player prefs so conflicts can be set up.
 */
using System;
using CarDefinitions;
using JalvoVio;
using UnityEngine;
using Xunit;

public class CloudSaveTests : GameTest
{
    PrefsDataFacade P { get { return PrefsDataFacade.Instance; } }

    // A second device on the same account.
    static GameServicesClient Device(string state = null)
    {
        var d = new GameServicesClient();
        d.Login();
        if (state != null)
            d.SaveGame(state, (n, o) => n);
        return d;
    }

    static string Cloud(GameServicesClient d)
    {
        string s = null;
        d.OnSavedGameLoaded += x => s = x;
        d.StartLoadingSavedGames();
        return s;
    }

    static void Local(int cash, int distance)
    {
        PlayerPrefs.SetInt("PREFS_TOTAL_CASH", cash);
        PlayerPrefs.SetInt("PREFS_TOTAL_DISTANCE", distance);
    }

    void SignedIn()
    {
        GameScenes.Start();
        Find<CascadeInternetRequests>().LoginToRankingInstant();
    }

    [Fact]
    public void SessionEndLoadsWhenDueElseSavesOnlyWhenSignedIn()
    {
        var d = Device("50;7;900;2");
        GameScenes.Start();
        PlayerPrefsAdapter.NextCloudLoadTime = DateTime.MaxValue;
        // The load is not due and the player is not signed in, so the cloud is unchanged; even
        // with the load due below, nothing loads until sign-in.
        P.SaveOrLoadToCloud();
        Assert.Equal("50;7;900;2", Cloud(d));
        PlayerPrefsAdapter.NextCloudLoadTime = DateTime.MinValue;
        P.SaveOrLoadToCloud();
        Assert.Equal(0, P.GetTotalCash());
        Assert.Equal(DateTime.MinValue, PlayerPrefsAdapter.NextCloudLoadTime);

        Find<StartGameSceneManager>().OnLeaderboardsButtonClick();
        P.SaveOrLoadToCloud();
        Assert.Equal(50, P.GetTotalCash());
        Assert.Equal(7, P.GetRecord());
        Assert.True(P.IsCarBought(CarEnum.Sedan));
        // After a load, the next one is due 15 minutes later.
        Assert.InRange((PlayerPrefsAdapter.NextCloudLoadTime - DateTime.UtcNow).TotalMinutes, 14.9, 15);
        P.AddTotalCash(5);
        P.SaveOrLoadToCloud();
        Assert.Equal("55;7;900;2", Cloud(d));
    }

    [Fact]
    public void ExternalUpdateKeepsFurtherStateNewerOnTieAndEmptyIsOnlyLogged()
    {
        SignedIn();
        Local(10, 300);
        var d = Device("20;0;200;0");
        // The other device's distance of 200 is below the local 300, so local cash stays; at an
        // equal 300, the newer state wins.
        Assert.Equal(10, P.GetTotalCash());
        d.SaveGame("30;0;300;0", null);
        Assert.Equal(30, P.GetTotalCash());
        d.SaveGame("", null);
        Assert.Equal(30, P.GetTotalCash());
        Assert.Contains("CLOUD: Loaded gamestate is empty or null", Log);
    }

    [Fact]
    public void SaveAfterAnotherDeviceResolvesConflict()
    {
        SignedIn();
        PlayerPrefsAdapter.NextCloudLoadTime = DateTime.MaxValue;
        Local(10, 100);
        P.SaveOrLoadToCloud();
        // A device that is not told of external updates.
        RankingCloudAdapter.OnIOSCloudSaveExternallyUpdated = s => { };
        var d = Device();
        d.SaveGame("99;0;300;0", (n, o) => n);
        P.SaveOrLoadToCloud();
        Assert.Equal("99;0;300;0", Cloud(d));
        d.SaveGame("77;0;300;0", null);
        Local(10, 300);
        P.SaveOrLoadToCloud();
        // At equal distance, the local state wins the conflict and is written over the device's
        // 77.
        Assert.Equal("10;0;300;0", Cloud(d));
        Assert.Equal(10, P.GetTotalCash());
    }

    [Fact]
    public void ChangedPlayerIdLoads()
    {
        Device("50;0;900;0");
        GameScenes.Start();
        PlayerPrefs.SetString("CLOUD_LAST_PLAYER_ID", "local-player");
        Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.Login();
        Assert.Equal(0, P.GetTotalCash());
        PlayerPrefs.SetString("CLOUD_LAST_PLAYER_ID", "other");
        Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.Login();
        Assert.Equal(50, P.GetTotalCash());
    }
}
