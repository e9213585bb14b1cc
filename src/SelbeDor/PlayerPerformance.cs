/*
 * Defines the PlayerPerformance analytics category, whose actions send an integer through one or
 * more label kinds: a plain value, a distribution or intervals over a fixed bucket array, and a
 * histogram. Score, Record and TotalDistance expose a LogAll that fans one value out to private
 * label classes, which cannot be called directly from outside. GAHelper's daily report calls
 * Record.LogAll, TotalDistance.LogAll and BestSeenCity.Distribution.LogEvent.
 */
namespace SelbeDor
{
	public class PlayerPerformance : CA.AnalyticsCategory<PlayerPerformance>
	{
        public class Score : CA.AnalyticsAction<PlayerPerformance.Score>
		{
            /// <summary>
            /// Random.value lies in [0, 1], so about one LogAll call in a hundred sends the three
            /// events and the rest send nothing.
            /// </summary>
            const float probability = 0.01f;

            static public void LogAll(int value)
            {
                if(UnityEngine.Random.value < probability)
                {
                    Average.LogEvent(value);
                    Distribution.LogEvent(value);
                    Histogram.LogEvent(value);
                }
            }

            /// <summary>
            /// Private, like the other nested labels of this action, so events reach it only
            /// through LogAll.
            /// </summary>
            class Average : CA.AnalyticsLabel<PlayerPerformance.Score.Average>
			{
                /* Value - integer. Number of collected coins on the run */
                public static void LogEvent(int value) 
                {
                    CA.AnalyticsLabel<PlayerPerformance.Score.Average>.LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.Score.ActionName, value);
                }
            }

            class Distribution : CA.AnalyticsLabelDistribution
			{
                /// <summary>
                /// Increasing values from 0 to 200, passed unchanged on every call.
                /// Record.Distribution holds an identical but separate array, so editing one leaves
                /// the other as it was.
                /// </summary>
                public static int[] Buckets = new int[]{0,5,10,15,20,25,30,40,50,60,70,80,90,100,140,200};
                
                /* Value - integer. Number of collected coins on the run */
                public static void LogEvent(int value) 
                {
                    LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.Score.ActionName, Buckets, value, string.Empty);
                }
            }

            class Histogram : CA.AnalyticsLabelHistogram
			{
                /* Value - integer. Number of collected coins on the run */
                public static void LogEvent(int value) 
                {
                    CA.AnalyticsLabelHistogram.LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.Score.ActionName, 10, value, string.Empty);
                }
            }
        }

        /* Logs Player's score record */
        public class Record : CA.AnalyticsAction<PlayerPerformance.Record>
		{
            /// <summary>
            /// Unlike Score.LogAll there is no sampling: both events are sent on every call.
            /// </summary>
            static public void LogAll(int value)
            {
                Distribution.LogEvent(value);
                Histogram.LogEvent(value);
            }

            class Distribution : CA.AnalyticsLabelDistribution
			{
                public static int[] Buckets = new int[]{0,5,10,15,20,25,30,40,50,60,70,80,90,100,140,200};
                
                /* Value - integer. */
                public static void LogEvent(int value) 
                {
                    LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.Record.ActionName, Buckets, value, string.Empty);
                }
            }

            class Histogram : CA.AnalyticsLabelHistogram
			{
                /* Value - integer.*/
                public static void LogEvent(int value) 
                {
                    CA.AnalyticsLabelHistogram.LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.Record.ActionName, 10, value, string.Empty);
                }
            }
        }

        /* Logs Player's total distance */
        public class TotalDistance : CA.AnalyticsAction<PlayerPerformance.TotalDistance>
		{
            /// <summary>
            /// Sends the same value in meters as intervals and as a distribution. The two bucket
            /// arrays are separate copies with the same values, so keeping them equal means editing
            /// both.
            /// </summary>
            static public void LogAll(int value)
            {
                Intervals.LogEvent(value);
                Distribution.LogEvent(value);
            }

            class Intervals : CA.AnalyticsLabelIntervals
			{
                public static int[] Buckets = new int[]{0,30,100,300,500,1000,2000,5000,10000,20000,50000,100000};
                
                /* Value - integer. Measured in meters. */
                public static void LogEvent(int value) 
                {
                    LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.TotalDistance.ActionName, Buckets, value, string.Empty);
                }
            }

            class Distribution : CA.AnalyticsLabelDistribution
			{
                public static int[] Buckets = new int[]{0,30,100,300,500,1000,2000,5000,10000,20000,50000,100000};

                /* Value - integer. Measured in meters. */
                public static void LogEvent(int value) 
                {
                    LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.TotalDistance.ActionName, Buckets, value, string.Empty);
                }
            }
        }
        
        public class CitySeenTimeSpent : CA.AnalyticsAction<PlayerPerformance.CitySeenTimeSpent>
		{
            /// <summary>
            /// The label names the city and the amount travels as the event value, so one label
            /// class covers every city.
            /// </summary>
            public class TimeSpent : CA.AnalyticsLabelCustom
			{
                public static void LogEvent(int cityIndex, int value) 
                {
                    // cityIndex is passed to GetSelbeDorOrder without the +1 that the car and
                    // best-city reports apply.
                    CA.AnalyticsLabelCustom.LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.CitySeenTimeSpent.ActionName, "City-" + CommonMethods.GetSelbeDorOrder(cityIndex), value);
                }
            }
        }

        public class BestSeenCity : CA.AnalyticsAction<PlayerPerformance.BestSeenCity>
		{
            public class Distribution : CA.AnalyticsLabelDistribution
			{
                /// <summary>
                /// Runs from 1 to 11, matching the one-based value GAHelper sends as the stored
                /// index + 1, so stored index 0 reports as 1.
                /// </summary>
                public static int[] Buckets = new int[]{1,2,3,4,5,6,7,8,9,10,11};

                /* Value - index of the best achived city index: 1-first or higher. */
                public static void LogEvent(int value) 
                {
                    LogEvent(PlayerPerformance.CategoryName, PlayerPerformance.BestSeenCity.ActionName, Buckets, value, string.Empty);
                }
            }
        }
    }
}
