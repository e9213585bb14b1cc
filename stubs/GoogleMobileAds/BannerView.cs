// Stand-in for the Google Mobile Ads (AdMob) SDK banner: every load fills at once, unless the ad unit id is empty.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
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

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                Debug.Log("AdMob: banner failed to load");
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                return;
            }

            Debug.Log("AdMob: banner loaded (" + adUnitId + ")");
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            Debug.Log("AdMob: banner shown");
        }

        public void Hide()
        {
            Debug.Log("AdMob: banner hidden");
        }

        public void Destroy()
        {
            Debug.Log("AdMob: banner destroyed");
        }
    }
}
