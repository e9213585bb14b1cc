// Stand-in for the Google Mobile Ads (AdMob) SDK interstitial: every load fills at once, unless the ad unit id is empty.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        // Nobody clicks through here, so some events are never raised.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                Debug.Log("AdMob: interstitial failed to load");
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                return;
            }

            loaded = true;
            Debug.Log("AdMob: interstitial loaded (" + adUnitId + ")");
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// The ad is used up before its events go out, so a handler may load the next one.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob: interstitial not loaded, nothing shown");
                return;
            }

            loaded = false;
            Debug.Log("AdMob: interstitial shown");
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("AdMob: interstitial destroyed");
        }
    }
}
