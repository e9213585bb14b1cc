// Stand-in for the Google Mobile Ads (AdMob) SDK rewarded video: one shared object, every load fills at once unless the ad unit id is empty.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : MobileAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        // Test switches: the user closes the video early (no reward), or the SDK never sends the close.
        public bool SkipVideo;
        public bool KeepOpen;

        private RewardBasedVideoAd() : base("rewarded video") { }

        /// <summary>
        /// Tests call this between runs to drop the old handlers, switches and loaded ad.
        /// </summary>
        public static void ResetInstance()
        {
            Instance = new RewardBasedVideoAd();
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(adUnitId);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Open(() =>
            {
                Raise(OnAdStarted);
                if (!SkipVideo && OnAdRewarded != null)
                    OnAdRewarded(this, new Reward());
            }, !KeepOpen);
        }
    }
}
