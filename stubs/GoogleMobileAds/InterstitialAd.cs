// Stand-in for the Google Mobile Ads (AdMob) SDK interstitial: every load fills at once, unless the ad unit id is empty.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : MobileAd
    {
        private readonly string adUnitId;

        public InterstitialAd(string adUnitId) : base("interstitial")
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Open(null, true);
        }

        public void Destroy()
        {
            loaded = false;
            Debug.Log("AdMob: interstitial destroyed");
        }
    }
}
