// Stand-in for the Heyzap ads SDK rewarded (incentivized) video: a fetch fills at once once Heyzap is started with an id.
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        // Test switches: the user closes the video early (incomplete result), or the SDK never sends "hide".
        public static bool SkipVideo;
        public static bool KeepOpen;

        internal static AdDisplayListener listener;
        internal static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = HeyzapAds.CanFetch();
            Debug.Log("Heyzap: incentivized fetch " + (available ? "filled" : "failed"));
            Send(available ? "available" : "fetch_failed");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            if (!available)
            {
                Debug.Log("Heyzap: incentivized ad not available, nothing shown");
                Send("failed");
                return;
            }

            available = false;
            Debug.Log("Heyzap: incentivized ad shown");
            Send("show");
            Send(SkipVideo ? "incentivized_result_incomplete" : "incentivized_result_complete");
            if (!KeepOpen)
                Send("hide");
        }

        private static void Send(string adState)
        {
            if (listener != null)
                listener(adState, "");
        }
    }
}
