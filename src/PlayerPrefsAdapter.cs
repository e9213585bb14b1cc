/*
 * Each property reads or writes its PlayerPrefs entry on every access, with nothing cached, so a
 * read right after a write sees the new value. Ints use GetInt with 0 as the default, enums are
 * cast through int, and bools are stored as 1 or 0.
 */
using System;
using System.Globalization;
using CarDefinitions;
using UnityEngine;

/// <summary>
/// Typed access to the values the game keeps in PlayerPrefs. Each key is the property's name.
/// TimeSpan and DateTime are stored as their ticks in an invariant string; unset they read as
/// TimeSpan.Zero and DateTime.MinValue.
/// </summary>
public static class PlayerPrefsAdapter
{
    public static int SessionTime
    {
        get { return PlayerPrefs.GetInt("SessionTime", 0); }
        set { PlayerPrefs.SetInt("SessionTime", value); }
    }

    public static int BestCitySawIndex
    {
        get { return PlayerPrefs.GetInt("BestCitySawIndex", 0); }
        set { PlayerPrefs.SetInt("BestCitySawIndex", value); }
    }

    public static int RequiredNoOffersAmount
    {
        get { return PlayerPrefs.GetInt("RequiredNoOffersAmount", 0); }
        set { PlayerPrefs.SetInt("RequiredNoOffersAmount", value); }
    }

    public static TimeSpan TotalGameplayTime
    {
        get { return new TimeSpan(GetTicks("TotalGameplayTime")); }
        set { SetTicks("TotalGameplayTime", value.Ticks); }
    }

    public static TimeSpan TotalTimeInApp
    {
        get { return new TimeSpan(GetTicks("TotalTimeInApp")); }
        set { SetTicks("TotalTimeInApp", value.Ticks); }
    }

    public static CarEnum SelectedCar
    {
        // The stored int is cast without a range check, so an unset key gives the CarEnum member
        // whose value is 0.
        get { return (CarEnum)PlayerPrefs.GetInt("SelectedCar", 0); }
        set { PlayerPrefs.SetInt("SelectedCar", (int)value); }
    }

    public static CarEnum CarToSelectOnStoreEnter
    {
        get { return (CarEnum)PlayerPrefs.GetInt("CarToSelectOnStoreEnter", 0); }
        set { PlayerPrefs.SetInt("CarToSelectOnStoreEnter", (int)value); }
    }

    public static DateTime NextCloudLoadTime
    {
        // Only the ticks are kept, so the written value's Kind is lost and it reads back as
        // Unspecified; tick comparisons such as DateTime.UtcNow >= NextCloudLoadTime still work
        // when a UTC time was written.
        get { return new DateTime(GetTicks("NextCloudLoadTime")); }
        set { SetTicks("NextCloudLoadTime", value.Ticks); }
    }

    public static DateTime CheckpointEndTime
    {
        get { return new DateTime(GetTicks("CheckpointEndTime")); }
        set { SetTicks("CheckpointEndTime", value.Ticks); }
    }

    public static bool WasRateMeClicked
    {
        // Any stored value other than 1 reads as false.
        get { return PlayerPrefs.GetInt("WasRateMeClicked", 0) == 1; }
        set { PlayerPrefs.SetInt("WasRateMeClicked", value ? 1 : 0); }
    }

    private static long GetTicks(string key)
    {
        // A stored string that is not an integer makes long.Parse throw FormatException rather
        // than fall back to zero.
        return long.Parse(PlayerPrefs.GetString(key, "0"), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A long tick count does not fit in PlayerPrefs' 32-bit int, hence the string; the invariant
    /// culture keeps its format the same on every device locale.
    /// </summary>
    private static void SetTicks(string key, long ticks)
    {
        PlayerPrefs.SetString(key, ticks.ToString(CultureInfo.InvariantCulture));
    }
}
