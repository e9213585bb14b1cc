// Stand-in for the OS local notification centre: scheduled notifications are only logged and listed.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
    public static readonly List<KeyValuePair<DateTime, string>> Pending = new List<KeyValuePair<DateTime, string>>();

    public static void Schedule(DateTime fireDate, string text)
    {
        Pending.Add(new KeyValuePair<DateTime, string>(fireDate, text));
        Debug.Log("Notification scheduled for " + fireDate.ToString("u") + ": " + text);
    }

    public static void CancelAll()
    {
        Pending.Clear();
        Debug.Log("Notifications cancelled");
    }
}
