// Stand-in for the Google Mobile Ads (AdMob) SDK banner: every load fills at once, unless the ad unit id is empty.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView : MobileAd
    {
        private readonly string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner")
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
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
