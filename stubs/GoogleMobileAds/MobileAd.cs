// Stand-in for the Google Mobile Ads (AdMob) SDK: what its banner, interstitial and rewarded video share (events, load, show).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public abstract class MobileAd
    {
        // Nobody clicks through here, so OnAdLeavingApplication is never raised.
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        private readonly string kind;
        protected bool loaded;

        internal MobileAd(string kind)
        {
            this.kind = kind;
        }

        /// <summary>
        /// Fills at once, unless the ad unit id is empty.
        /// </summary>
        protected void Load(string adUnitId)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                Debug.Log("AdMob: " + kind + " failed to load");
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
                return;
            }

            loaded = true;
            Debug.Log("AdMob: " + kind + " loaded (" + adUnitId + ")");
            Raise(OnAdLoaded);
        }

        /// <summary>
        /// The ad is used up before its events go out, so a handler may load the next one.
        /// </summary>
        protected void Open(Action whileOpen, bool close)
        {
            if (!loaded)
            {
                Debug.Log("AdMob: " + kind + " not loaded, nothing shown");
                return;
            }

            loaded = false;
            Debug.Log("AdMob: " + kind + " shown");
            Raise(OnAdOpening);
            if (whileOpen != null)
                whileOpen();
            if (close)
                Raise(OnAdClosed);
        }

        protected void Raise(EventHandler<EventArgs> handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
