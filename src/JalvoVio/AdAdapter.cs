using System;
using UnityEngine;
using JalvoVio.Internal.Ads;

namespace JalvoVio
{
    /// <summary>
    /// The game's one door to ads. Awake picks AdMob or Heyzap and puts that provider's components
    /// on this GameObject, so their SendMessage calls (AdsClosedCallback, BannerLoaded) land here.
    /// </summary>
    public class AdAdapter : MonoBehaviour
    {
        [SerializeField] string interstitialId = "ca-app-pub-test/interstitial";
        [SerializeField] string bannerId = "ca-app-pub-test/banner";
        [SerializeField] string rewardId = "ca-app-pub-test/reward";
        [SerializeField] string heyzapPublisherId = "heyzap-test-publisher";

        IAdEvents adEvents;
        IRewardAd rewardAd;
        bool isAdMob;

        public event Action OnIntersistialClosed;

        void Awake()
        {
            // AdmobHeyzapProb is the share of players served by AdMob.
            isAdMob = UnityEngine.Random.value < GTMParameters.AdmobHeyzapProb;
            if (isAdMob)
            {
                adEvents = gameObject.AddComponent<AdMobObject>();
                rewardAd = gameObject.AddComponent<RewardAdManager>();
                adEvents.InitSdk(interstitialId, bannerId);
            }
            else
            {
                adEvents = gameObject.AddComponent<HeyzapObject>();
                rewardAd = gameObject.AddComponent<HeyzapRewardAd>();
                // Heyzap starts with its publisher id; the banner id goes to its AdMob banner.
                adEvents.InitSdk(heyzapPublisherId, bannerId);
            }
        }

        public void RequestBanner()
        {
            adEvents.RequestBanner();
        }

        public void RequestInterstitial()
        {
            adEvents.RequestInterstitial();
        }

        public void InternalCascadeRequestRewardAd()
        {
            // Heyzap's rewarded video runs on the SDK its interstitial side started, so it takes no id.
            rewardAd.InitializeAndRequest(isAdMob ? rewardId : null);
        }

        public bool IsRewardAdsReady()
        {
            return rewardAd.IsReady;
        }

        public bool InternalCascadeFullAdLoaded()
        {
            return adEvents.IsFullScreenAdLoaded();
        }

        /// <summary>
        /// Returns false, showing nothing, when no interstitial is loaded.
        /// </summary>
        public bool ShowInterstitial()
        {
            if (!adEvents.IsFullScreenAdLoaded())
                return false;

            adEvents.ShowFullscreenAd();
            return true;
        }

        /// <summary>
        /// Sent by the provider when an interstitial closes; the next one is requested at once.
        /// </summary>
        public void AdsClosedCallback()
        {
            if (OnIntersistialClosed != null)
                OnIntersistialClosed();

            RequestInterstitial();
        }

        /// <summary>
        /// Sent by the provider when a banner has loaded.
        /// </summary>
        public void BannerLoaded()
        {
            if (GTMParameters.EnableBannerAds)
                adEvents.ShowBannerAd();
        }
    }
}
