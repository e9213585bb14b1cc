namespace SelbeDor
{
	public class PlayerInfo : CA.AnalyticsCategory<PlayerInfo>
	{
        public class Retention : CA.AnalyticsAction<PlayerInfo.Retention>
		{
            /// <summary>
            /// The label is the caller's string, sent as it is. GAHelper.ReportRetention builds it
            /// with GetSelbeDorOrder.
            /// </summary>
            public class Days : CA.AnalyticsLabelCustom
			{
                /* Report on next day. daysCount - ordinal numerals ex: first/seconds/third/etc. */
                public static void LogEvent(string daysCount) 
                {
                    CA.AnalyticsLabelCustom.LogEvent(PlayerInfo.CategoryName, PlayerInfo.Retention.ActionName, daysCount);
                }
            }
        }

        public class Engagement : CA.AnalyticsAction<PlayerInfo.Engagement>
		{
            /// <summary>
            /// Cumulative and Separate share one action and differ only in the label prefix.
            /// Dashboards split on the text before "Day-", so keep both prefixes unchanged.
            /// </summary>
            public class Cumulative : CA.AnalyticsLabelCustom
			{
                /* Day - current player day, secondsSpentInDay - time spent in game since the day started */
                public static void LogEvent(int day, int secondsSpentInDay) 
                {
                    // The label carries the day as an ordinal and the value carries the seconds.
                    // For example, day 3 and 420 seconds give "Cumulative. Day-" +
                    // GetSelbeDorOrder(3) with value 420.
                    CA.AnalyticsLabelCustom.LogEvent(PlayerInfo.CategoryName, PlayerInfo.Engagement.ActionName, "Cumulative. Day-" + CommonMethods.GetSelbeDorOrder(day), secondsSpentInDay);
                }
            }

            public class Separate : CA.AnalyticsLabelCustom
			{
                /* Day - current player day, secondsSpentInDay - time spent in game since the day started */
                public static void LogEvent(int day, int secondsSpentInDay) 
                {
                    CA.AnalyticsLabelCustom.LogEvent(PlayerInfo.CategoryName, PlayerInfo.Engagement.ActionName, "Separate. Day-" + CommonMethods.GetSelbeDorOrder(day), secondsSpentInDay);
                }
            }
        }
        
        public class Gameplay : CA.AnalyticsAction<PlayerInfo.Gameplay>
		{
            public class SessionTime : CA.AnalyticsLabel<PlayerInfo.Gameplay.SessionTime>
			{
                /* Value - aggregated time_spent_in_session, measured in seconds */
                public static void LogEvent(int value) 
                {
                    CA.AnalyticsLabel<PlayerInfo.Gameplay.SessionTime>.LogEvent(PlayerInfo.CategoryName, PlayerInfo.Gameplay.ActionName, value);
                }
            }
        }
        

        /* The goal is to check how players play with/without checkpoints */
        public class CheckpointUsage : CA.AnalyticsAction<PlayerInfo.CheckpointUsage>
		{
            public class RunWithCheckpoint : CA.AnalyticsLabelCustom
			{
                public static void LogEvent(int carID) 
                {
                    // carID is zero-based and the label ordinal is one-based, so car 0 is reported
                    // as GetSelbeDorOrder(1).
                    CA.AnalyticsLabelCustom.LogEvent(PlayerInfo.CategoryName, PlayerInfo.CheckpointUsage.ActionName, "Car-" + CommonMethods.GetSelbeDorOrder(carID + 1) + ": RunWithCheckpoint");
                }
            }

            public class RunWithoutCheckpoint : CA.AnalyticsLabelCustom
			{
                public static void LogEvent(int carID) 
                {
                    CA.AnalyticsLabelCustom.LogEvent(PlayerInfo.CategoryName, PlayerInfo.CheckpointUsage.ActionName, "Car-" + CommonMethods.GetSelbeDorOrder(carID + 1) + ": RunWithoutCheckpoint");
                }
            }
        }

        /* Logs per day ratio progress: percentage of gameplay_time_spent in total_time_spent in app */
        public class TimeRatio : CA.AnalyticsAction<PlayerInfo.TimeRatio>
		{
            /// <summary>
            /// GAHelper.ReportOnceADay computes the value as a rounded 0-100 share of minutes, and
            /// sends it only on a day change.
            /// </summary>
            public class GameplayTimeToTotalTime : CA.AnalyticsLabel<PlayerInfo.TimeRatio.GameplayTimeToTotalTime>
			{
                /* Report max 1/day. Value - percentage of gameplay_time_spent in total_time_spent in app */
                public static void LogEvent(int value) 
                {
                    CA.AnalyticsLabel<PlayerInfo.TimeRatio.GameplayTimeToTotalTime>.LogEvent(PlayerInfo.CategoryName, PlayerInfo.TimeRatio.ActionName, value);
                }
            }
        }
    }
}
