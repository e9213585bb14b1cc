/*
 * Defines the Transaction analytics category with Interstitial and Banner actions, each holding
 * Clicked and Displayed labels, and a RewardedVideo action holding only Displayed. Every LogEvent
 * takes no arguments. Each passes Transaction.CategoryName and its action's ActionName to the
 * LogEvent of its own generic label base.
 */
namespace SelbeDor
{
    /* Transaction Events: Banners, Interstitials, Rewarded ads*/
	public class Transaction : CA.AnalyticsCategory<Transaction>
	{
        public class Interstitial : CA.AnalyticsAction<Transaction.Interstitial>
		{
            /// <summary>
            /// Interstitial.Clicked and Banner.Clicked are distinct nested types, so they differ
            /// both in the generic argument and in the ActionName they pass.
            /// </summary>
            public class Clicked : CA.AnalyticsLabel<Transaction.Interstitial.Clicked>
			{
                public static void LogEvent() 
                {
                    // ActionName is taken from the enclosing action class, so moving a label under
                    // another action means changing both this and the type argument.
                    CA.AnalyticsLabel<Transaction.Interstitial.Clicked>.LogEvent(Transaction.CategoryName, Transaction.Interstitial.ActionName);
                }
            }

            public class Displayed : CA.AnalyticsLabel<Transaction.Interstitial.Displayed>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Transaction.Interstitial.Displayed>.LogEvent(Transaction.CategoryName, Transaction.Interstitial.ActionName);
                }
            }
        }

        public class Banner : CA.AnalyticsAction<Transaction.Banner>
		{
            public class Clicked : CA.AnalyticsLabel<Transaction.Banner.Clicked>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Transaction.Banner.Clicked>.LogEvent(Transaction.CategoryName, Transaction.Banner.ActionName);
                }
            }

            public class Displayed : CA.AnalyticsLabel<Transaction.Banner.Displayed>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Transaction.Banner.Displayed>.LogEvent(Transaction.CategoryName, Transaction.Banner.ActionName);
                }
            }
        }

        public class RewardedVideo : CA.AnalyticsAction<Transaction.RewardedVideo>
		{

            public class Displayed : CA.AnalyticsLabel<Transaction.RewardedVideo.Displayed>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Transaction.RewardedVideo.Displayed>.LogEvent(Transaction.CategoryName, Transaction.RewardedVideo.ActionName);
                }
            }
        }
    }
}
