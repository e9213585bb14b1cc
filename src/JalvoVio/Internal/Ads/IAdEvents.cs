namespace JalvoVio.Internal.Ads
{
    /// <summary>
    /// What AdAdapter needs of an interstitial and banner provider (AdMobObject, HeyzapObject).
    /// </summary>
    public interface IAdEvents
    {
        void InitSdk(string intersistialId, string bannerId);

        bool IsFullScreenAdLoaded();
        void ShowFullscreenAd();
        void RequestInterstitial();

        bool IsBannerLoaded();
        void ShowBannerAd();
        void HideBannerAd();
        void RequestBanner();
    }
}
