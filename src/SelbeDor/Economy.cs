namespace SelbeDor
{
	public class Economy : CA.AnalyticsCategory<Economy>
	{
        /* Time spent in the app, menus included, until a car is bought */
        public class CarUnlockTimeWithMenus : CA.AnalyticsAction<Economy.CarUnlockTimeWithMenus>
		{
            public class CarBought : CA.AnalyticsLabelCustom
			{
                /* carOrder - zero-based position in the cars order, minutes - total time in app */
                public static void LogEvent(int carOrder, int minutes) 
                {
                    CA.AnalyticsLabelCustom.LogEvent(Economy.CategoryName, Economy.CarUnlockTimeWithMenus.ActionName, "Car-" + CommonMethods.GetSelbeDorOrder(carOrder + 1), minutes);
                }
            }
        }

        /* Time spent driving until a car is bought */
        public class CarUnlockTimeInGame : CA.AnalyticsAction<Economy.CarUnlockTimeInGame>
		{
            public class CarBought : CA.AnalyticsLabelCustom
			{
                /* carOrder - zero-based position in the cars order, minutes - total gameplay time */
                public static void LogEvent(int carOrder, int minutes) 
                {
                    CA.AnalyticsLabelCustom.LogEvent(Economy.CategoryName, Economy.CarUnlockTimeInGame.ActionName, "Car-" + CommonMethods.GetSelbeDorOrder(carOrder + 1), minutes);
                }
            }
        }
    }
}
