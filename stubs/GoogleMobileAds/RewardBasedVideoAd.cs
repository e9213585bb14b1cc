// Stand-in for the Google Mobile Ads (AdMob) SDK rewarded video: one shared object, every load fills at once unless the ad unit id is empty.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        // Nobody clicks through here, so OnAdLeavingApplication is never raised.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        // Test switches: the user closes the video early (no reward), or the SDK never sends the close.
        public bool SkipVideo;
        public bool KeepOpen;

        private bool loaded;

        private RewardBasedVideoAd() { }

        /// <summary>
        /// Tests call this between runs to drop the old handlers, switches and loaded ad.
        /// </summary>
        public static void ResetInstance()
        {
            Instance = new RewardBasedVideoAd();
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                Debug.Log("AdMob: rewarded video failed to load");
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                return;
            }

            loaded = true;
            Debug.Log("AdMob: rewarded video loaded (" + adUnitId + ")");
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob: rewarded video not loaded, nothing shown");
                return;
            }

            loaded = false;
            Debug.Log("AdMob: rewarded video shown");
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null)
                OnAdStarted(this, EventArgs.Empty);
            if (!SkipVideo && OnAdRewarded != null)
                OnAdRewarded(this, new Reward());
            if (!KeepOpen && OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }
}
