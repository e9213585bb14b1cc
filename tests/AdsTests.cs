/*
 * Checks the AdMob and Heyzap ad paths by counting the analytics events they log while Engine.Run
 * advances simulated time. Most tests go through Launch. Launch picks the interstitial network
 * with the AdmobHeyzapProb remote value, starts the game and counts interstitial closes in closed.
 * Video builds on Launch for rewarded videos and sets the same skip and keep-open flags on both
 * SDKs' classes.
 */
using System;
using GoogleMobileAds.Api;
using Heyzap;
using JalvoVio;
using JalvoVio.Internal.Ads;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// Raised by the OnIntersistialClosed handler; xUnit makes a new instance per test, so it
    /// starts at zero.
    /// </summary>
    int closed;

    AdAdapter Launch(int admob)
    {
        Remote("AdmobHeyzapProb=" + admob);
        GameScenes.Start();
        var ad = Find<AdAdapter>();
        ad.OnIntersistialClosed += () => closed++;
        return ad;
    }

    int Count(string gaEvent)
    {
        // Matches only Transaction events with value 0, for example "GA event:
        // Transaction/Banner/Displayed/0".
        return Events("Transaction/" + gaEvent + "/0");
    }

    [Fact]
    public void LaunchRequestsAdsStoreAndSchedulesNotificationsAfterSignIn()
    {
        var ad = Launch(1);
        var cascade = Find<CascadeInternetRequests>();
        Assert.Equal(1, Count("Banner/Displayed"));
        Assert.True(ad.InternalCascadeFullAdLoaded() && ad.IsRewardAdsReady());
        Assert.True(Field<bool>(cascade, "connectedToStore") && Field<bool>(cascade, "restoreFinished"));
        Assert.Empty(LocalNotifications.Pending);

        cascade.LoginToRankingInstant();
        // Notifications wait for sign-in and then a short delay: none are pending 0.4 s after it
        // and both are by 0.6 s, with the first due in the last six minutes before 24 hours.
        Engine.Run(0.4f);
        Assert.Empty(LocalNotifications.Pending);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "Your car is waiting!", "New cars in the store!" }, LocalNotifications.Pending.ConvertAll(p => p.Value));
        Assert.InRange((LocalNotifications.Pending[0].Key - DateTime.Now).TotalHours, 23.9, 24);
    }

    [Fact]
    public void AdMobShowsBannerAndInterstitialAndCountsLeavingAsClick()
    {
        var ad = Launch(1);
        Assert.True(ad.ShowInterstitial());
        Engine.Run(0.2f);
        Assert.Equal(1, closed);
        Assert.Equal(1, Count("Interstitial/Displayed"));
        Assert.True(ad.InternalCascadeFullAdLoaded());

        // Leaving the app from an interstitial is what gets counted as its click.
        Find<AdMobObject>().HandleInterstitialLeftApplication(null, EventArgs.Empty);
        // Remote starts from the shipped container each time, so the AdMob choice is repeated;
        // with banners off, RequestBanner adds no second display.
        Remote("AdmobHeyzapProb=1", "EnableBannerAds=false");
        ad.RequestBanner();
        Engine.Run(0.2f);
        Assert.Equal(1, Count("Interstitial/Clicked"));
        Assert.Equal(1, Count("Banner/Displayed"));
    }

    [Fact]
    public void AdMobFailedLoadsRetryAfterAMinute()
    {
        var ad = Launch(1);
        var adMob = Find<AdMobObject>();
        // Null unit ids make the next two requests fail; after the retry, between 59 and 61
        // seconds on, both load with the test ids given below.
        adMob.InitSdk(null, null);
        ad.RequestInterstitial();
        ad.RequestBanner();
        adMob.InitSdk("ca-app-pub-test/interstitial", "ca-app-pub-test/banner");
        Engine.Run(59);
        Assert.False(ad.ShowInterstitial());
        Assert.Equal(1, Count("Banner/Displayed"));
        Engine.Run(2);
        Assert.True(ad.InternalCascadeFullAdLoaded());
        Assert.Equal(2, Count("Banner/Displayed"));
    }

    [Fact]
    public void HeyzapShowsInterstitialWithAdMobBanner()
    {
        var ad = Launch(0);
        Assert.Equal(1, Count("Banner/Displayed"));
        Assert.True(ad.ShowInterstitial());
        Engine.Run(0.2f);
        Assert.Equal(1, closed);
        Assert.Equal(1, Count("Interstitial/Displayed"));
        Assert.True(ad.InternalCascadeFullAdLoaded());
    }

    [Fact]
    public void HeyzapFailedShowIsACloseAndFailedFetchRetriesAfterAMinute()
    {
        Remote("AdmobHeyzapProb=0");
        var go = new GameObject("Ads");
        go.SetActive(false);
        var ad = go.AddComponent<AdAdapter>();
        // Set while the object is inactive so the adapter is enabled without a publisher id; the
        // failed show that follows must still count as a close.
        Engine.SetField(ad, "heyzapPublisherId", "");
        go.SetActive(true);
        ad.OnIntersistialClosed += () => closed++;
        ad.RequestInterstitial();
        go.GetComponent<HeyzapObject>().ShowFullscreenAd();
        Engine.Run(0.2f);
        Assert.Equal(1, closed);

        // Starting Heyzap does not load at once; the failed fetch is retried between 59 and 61
        // seconds later.
        HeyzapAds.Start("heyzap-test-publisher", 1);
        Engine.Run(59);
        Assert.False(ad.InternalCascadeFullAdLoaded());
        Engine.Run(2);
        Assert.True(ad.InternalCascadeFullAdLoaded());
    }

    IRewardAd Video(bool admob, bool skip = false, bool keepOpen = false)
    {
        var ad = Launch(admob ? 1 : 0);
        RewardBasedVideoAd.Instance.SkipVideo = HZIncentivizedAd.SkipVideo = skip;
        RewardBasedVideoAd.Instance.KeepOpen = HZIncentivizedAd.KeepOpen = keepOpen;
        Assert.True(ad.IsRewardAdsReady());
        return ad.GetComponent<IRewardAd>();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RewardedVideoReportsRewardAndReloads(bool admob)
    {
        var video = Video(admob);
        bool? result = null, early = null;
        video.ShowRewardAd("p", r => result = r);
        // A second show while the first plays is ignored: its callback never runs, even after the
        // reload.
        video.ShowRewardAd("p", r => early = r);
        Engine.Run(1);
        Assert.True(result);
        Assert.False(video.IsReady);
        Engine.Run(2);
        Assert.Null(early);
        Assert.True(video.IsReady);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ClosedWithoutRewardReportsFalseAndResumeForcesTheClose(bool admob)
    {
        var video = Video(admob, skip: true);
        bool? result = null;
        video.ShowRewardAd("p", r => result = r);
        Engine.Run(0.7f);
        Assert.Null(result);
        Engine.Run(0.3f);
        Assert.False(result);

        Engine.Run(2);
        HZIncentivizedAd.KeepOpen = RewardBasedVideoAd.Instance.KeepOpen = true;
        result = null;
        video.ShowRewardAd("p", r => result = r);
        // KeepOpen leaves the ad open; only the pause and resume below close it, reporting no
        // reward.
        Engine.Run(5);
        Assert.Null(result);
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Engine.Run(5);
        Assert.False(result);
        Assert.True(video.IsReady);
    }
}
