// Stand-in for the Heyzap ads SDK: start-up and the mediation test suite.
using UnityEngine;

namespace Heyzap
{
    public delegate void AdDisplayListener(string adState, string adTag);

    public static class HeyzapAds
    {
        internal static bool Started;
        internal static string PublisherId;

        public static void Start(string publisherId, int flags)
        {
            Started = true;
            PublisherId = publisherId;
            Debug.Log("Heyzap: started with publisher id '" + publisherId + "', flags " + flags);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite shown");
        }

        /// <summary>
        /// Tests call this between runs: forgets the start, the fetched ads, the listeners and the test switches.
        /// </summary>
        public static void Reset()
        {
            Started = false;
            PublisherId = null;
            HZInterstitialAd.ResetAd();
            HZIncentivizedAd.ResetAd();
            HZIncentivizedAd.SkipVideo = false;
            HZIncentivizedAd.KeepOpen = false;
        }

        internal static bool CanFetch()
        {
            return Started && !string.IsNullOrEmpty(PublisherId);
        }
    }
}
