// Stand-in for the Heyzap ads SDK: what its interstitial and incentivized ad share (listener, fetch, show), kept apart per ad type T.
using UnityEngine;

namespace Heyzap
{
    public abstract class HZAd<T> where T : HZAd<T>
    {
        private static AdDisplayListener listener;
        private static bool available;

        internal HZAd() { }

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = HeyzapAds.CanFetch();
            Debug.Log("Heyzap: " + typeof(T).Name + " fetch " + (available ? "filled" : "failed"));
            Send(available ? "available" : "fetch_failed");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        /// <summary>
        /// With nothing available sends "failed"; else "show", the result state if any, and "hide" when hide is true.
        /// </summary>
        protected static void ShowAd(string result, bool hide)
        {
            if (!available)
            {
                Debug.Log("Heyzap: " + typeof(T).Name + " not available, nothing shown");
                Send("failed");
                return;
            }

            available = false;
            Debug.Log("Heyzap: " + typeof(T).Name + " shown");
            Send("show");
            if (result != null)
                Send(result);
            if (hide)
                Send("hide");
        }

        internal static void ResetAd()
        {
            available = false;
            listener = null;
        }

        private static void Send(string adState)
        {
            if (listener != null)
                listener(adState, "");
        }
    }
}
