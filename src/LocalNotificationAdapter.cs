using System;
using System.Globalization;

/// <summary>
/// Schedules the reminder notifications from the remote config, "hours|text;hours|text".
/// </summary>
public class LocalNotificationAdapter : Singleton<LocalNotificationAdapter>
{
    /// <summary>
    /// Clears what an earlier launch left pending, so each launch schedules afresh.
    /// </summary>
    public void InitizeNotification()
    {
        LocalNotifications.CancelAll();

        if (!GTMParameters.EnableNotifications)
            return;

        foreach (string item in GTMParameters.LocalNotificationConfig.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = item.Split(new[] { '|' }, 2);
            double hours = double.Parse(parts[0], CultureInfo.InvariantCulture);
            LocalNotifications.Schedule(DateTime.Now.AddHours(hours), parts[1]);
        }
    }
}
