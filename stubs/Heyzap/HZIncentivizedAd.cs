// Stand-in for the Heyzap ads SDK rewarded (incentivized) video: a fetch fills at once once Heyzap is started with an id.
namespace Heyzap
{
    public sealed class HZIncentivizedAd : HZAd<HZIncentivizedAd>
    {
        // Test switches: the user closes the video early (incomplete result), or the SDK never sends "hide".
        public static bool SkipVideo;
        public static bool KeepOpen;

        private HZIncentivizedAd() { }

        public static void Show()
        {
            ShowAd(SkipVideo ? "incentivized_result_incomplete" : "incentivized_result_complete", !KeepOpen);
        }
    }
}
