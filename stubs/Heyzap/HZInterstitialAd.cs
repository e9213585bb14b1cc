// Stand-in for the Heyzap ads SDK interstitial: a fetch fills at once once Heyzap is started with an id.
using UnityEngine;

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        internal static AdDisplayListener listener;
        internal static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = HeyzapAds.CanFetch();
            Debug.Log("Heyzap: interstitial fetch " + (available ? "filled" : "failed"));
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
                Debug.Log("Heyzap: interstitial not available, nothing shown");
                Send("failed");
                return;
            }

            available = false;
            Debug.Log("Heyzap: interstitial shown");
            Send("show");
            Send("hide");
        }

        private static void Send(string adState)
        {
            if (listener != null)
                listener(adState, "");
        }
    }
}
