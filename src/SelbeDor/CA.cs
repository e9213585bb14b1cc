using System;

namespace SelbeDor
{
    /// <summary>
    /// Custom analytics. Categories, actions and labels are classes, named after the type argument
    /// they pass in. Every event goes to the CrossPlatformAnalytics in the scene.
    /// </summary>
    public static class CA
    {
        public const string DEBUG_STRING = "[GA] ";

        public class AnalyticsCategory<T>
        {
            public static readonly string CategoryName = typeof(T).Name;
        }

        public class AnalyticsAction<T>
        {
            public static readonly string ActionName = typeof(T).Name;
        }

        /// <summary>
        /// The label is the name of T.
        /// </summary>
        public class AnalyticsLabel<T>
        {
            public static void LogEvent(string category, string action)
            {
                LogEvent(category, action, 0);
            }

            public static void LogEvent(string category, string action, int value)
            {
                Send(category, action, typeof(T).Name, value);
            }
        }

        public class AnalyticsLabelCustom
        {
            public static void LogEvent(string category, string action, string label)
            {
                LogEvent(category, action, label, 0);
            }

            public static void LogEvent(string category, string action, string label, int value)
            {
                Send(category, action, label, value);
            }
        }

        /// <summary>
        /// Buckets are ascending lower bounds. The label is "lo-hi" of the bucket holding the value
        /// (hi = next bound - 1), "lo+" for the last one; below the first bound counts as the first.
        /// For example {0,5,10}: 7 gives "5-9", 12 gives "10+".
        /// </summary>
        public class AnalyticsLabelDistribution
        {
            public static void LogEvent(string category, string action, int[] buckets, int value, string prefix)
            {
                int i = 0;
                while (i < buckets.Length - 1 && value >= buckets[i + 1])
                {
                    ++i;
                }

                string range = i == buckets.Length - 1 ? buckets[i] + "+" : buckets[i] + "-" + (buckets[i + 1] - 1);
                Send(category, action, prefix + range, value);
            }
        }

        /// <summary>
        /// Buckets are ascending bounds. The label is "&lt;hi" for the first bound above the value,
        /// "&gt;=last" when none is. For example {0,30,100}: 40 gives "&lt;100", 100 gives "&gt;=100".
        /// </summary>
        public class AnalyticsLabelIntervals
        {
            public static void LogEvent(string category, string action, int[] buckets, int value, string prefix)
            {
                int i = Array.FindIndex(buckets, bound => value < bound);
                string interval = i >= 0 ? "<" + buckets[i] : ">=" + buckets[buckets.Length - 1];
                Send(category, action, prefix + interval, value);
            }
        }

        /// <summary>
        /// The label is the value rounded down to a multiple of step, e.g. step 10: 37 gives "30".
        /// </summary>
        public class AnalyticsLabelHistogram
        {
            public static void LogEvent(string category, string action, int step, int value, string prefix)
            {
                int bin = (int)Math.Floor((double)value / step) * step;
                Send(category, action, prefix + bin, value);
            }
        }

        private static void Send(string category, string action, string label, int value)
        {
            DL.Log(DEBUG_STRING + category + " / " + action + " / " + label + " / " + value);

            CrossPlatformAnalytics analytics = UnityEngine.Object.FindObjectOfType<CrossPlatformAnalytics>();
            if (analytics == null)
            {
                DL.LogWarning(DEBUG_STRING + "No CrossPlatformAnalytics in the scene, event not sent");
                return;
            }

            analytics.LogEvent(category, action, label, value);
        }
    }
}
