// Stand-in for the Heyzap ads SDK interstitial: a fetch fills at once once Heyzap is started with an id.
namespace Heyzap
{
    public sealed class HZInterstitialAd : HZAd<HZInterstitialAd>
    {
        private HZInterstitialAd() { }

        public static void Show()
        {
            ShowAd(null, true);
        }
    }
}
