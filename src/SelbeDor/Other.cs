/*
 * Defines the Other analytics category as nested classes: each action class holds label classes.
 * Each label's LogEvent passes Other.CategoryName and its action's ActionName to the LogEvent of
 * its own generic label base. None of these LogEvent methods take arguments, so which label class
 * is called is the whole report. GAHelper.Start calls exactly one Platform label per start, chosen
 * by TVFilter.
 */
namespace SelbeDor
{
	public class Other : CA.AnalyticsCategory<Other>
	{
        public class Platform : CA.AnalyticsAction<Other.Platform>
		{
            public class Mobile : CA.AnalyticsLabel<Other.Platform.Mobile>
			{
                public static void LogEvent()
                {
                    // Each label passes its own type as the generic argument. A label copied from
                    // this one needs that argument changed as well, or it calls the base of the
                    // class it was copied from.
                    CA.AnalyticsLabel<Other.Platform.Mobile>.LogEvent(Other.CategoryName, Other.Platform.ActionName);
                }
            }
            public class TV : CA.AnalyticsLabel<Other.Platform.TV>
			{
                public static void LogEvent()
                {
                    CA.AnalyticsLabel<Other.Platform.TV>.LogEvent(Other.CategoryName, Other.Platform.ActionName);
                }
            }
        }

        /// <summary>
        /// Holds four labels, one of them None, and each reports through this same action name.
        /// </summary>
        public class InstalledAppsReporter : CA.AnalyticsAction<Other.InstalledAppsReporter>
		{
            public class FTL2 : CA.AnalyticsLabel<Other.InstalledAppsReporter.FTL2>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Other.InstalledAppsReporter.FTL2>.LogEvent(Other.CategoryName, Other.InstalledAppsReporter.ActionName);
                }
            }

            public class GeometryRace : CA.AnalyticsLabel<Other.InstalledAppsReporter.GeometryRace>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Other.InstalledAppsReporter.GeometryRace>.LogEvent(Other.CategoryName, Other.InstalledAppsReporter.ActionName);
                }
            }

            public class JumpBuddies : CA.AnalyticsLabel<Other.InstalledAppsReporter.JumpBuddies>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Other.InstalledAppsReporter.JumpBuddies>.LogEvent(Other.CategoryName, Other.InstalledAppsReporter.ActionName);
                }
            }

            public class None : CA.AnalyticsLabel<Other.InstalledAppsReporter.None>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Other.InstalledAppsReporter.None>.LogEvent(Other.CategoryName, Other.InstalledAppsReporter.ActionName);
                }
            }
        }

        /// <summary>
        /// CustomMetrics and CustomDimensions hold a single label each and follow the same pattern
        /// under their own action names.
        /// </summary>
        public class CustomMetrics : CA.AnalyticsAction<Other.CustomMetrics>
		{
            public class ContainerVersion : CA.AnalyticsLabel<Other.CustomMetrics.ContainerVersion>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Other.CustomMetrics.ContainerVersion>.LogEvent(Other.CategoryName, Other.CustomMetrics.ActionName);
                }
            }
        }

        public class CustomDimensions : CA.AnalyticsAction<Other.CustomDimensions>
		{
            public class ExperimentKey : CA.AnalyticsLabel<Other.CustomDimensions.ExperimentKey>
			{
                public static void LogEvent() 
                {
                    CA.AnalyticsLabel<Other.CustomDimensions.ExperimentKey>.LogEvent(Other.CategoryName, Other.CustomDimensions.ActionName);
                }
            }
        }
    }
}
