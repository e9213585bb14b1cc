using System;
using System.Globalization;
using CarDefinitions;
using UnityEngine;

/// <summary>
/// The player's progress (cash, record, total distance, bought cars) in PlayerPrefs, and its
/// cloud snapshot "cash;record;distance;boughtCarsMask".
/// </summary>
public class PrefsDataFacade : SaveLoadManager<PrefsDataFacade>
{
    const string TOTAL_CASH_KEY = "PREFS_TOTAL_CASH";
    const string RECORD_KEY = "PREFS_RECORD";
    const string TOTAL_DISTANCE_KEY = "PREFS_TOTAL_DISTANCE";
    const string BOUGHT_CARS_KEY = "PREFS_BOUGHT_CARS_MASK";

    // The snapshot's fields, in the order of the state string.
    static readonly string[] STATE_KEYS = { TOTAL_CASH_KEY, RECORD_KEY, TOTAL_DISTANCE_KEY, BOUGHT_CARS_KEY };
    const int DISTANCE_FIELD = 2;

    public int GetTotalCash()
    {
        return PlayerPrefs.GetInt(TOTAL_CASH_KEY, 0);
    }

    /// <summary>
    /// A negative amount spends cash.
    /// </summary>
    public void AddTotalCash(int amount)
    {
        PlayerPrefs.SetInt(TOTAL_CASH_KEY, GetTotalCash() + amount);
    }

    public int GetRecord()
    {
        return PlayerPrefs.GetInt(RECORD_KEY, 0);
    }

    public int GetTotalDistance()
    {
        return PlayerPrefs.GetInt(TOTAL_DISTANCE_KEY, 0);
    }

    /// <summary>
    /// The first car of the order is owned from the start; the others by their bit (1 << id) in
    /// the bought cars mask.
    /// </summary>
    public bool IsCarBought(CarEnum car)
    {
        if (car == Singleton<PrefabReferences>.Instance.CarStatsDB.GetCarsOrder()[0])
            return true;

        return (PlayerPrefs.GetInt(BOUGHT_CARS_KEY, 0) & (1 << (int)car)) != 0;
    }

    public void BuyCar(CarEnum car)
    {
        PlayerPrefs.SetInt(BOUGHT_CARS_KEY, PlayerPrefs.GetInt(BOUGHT_CARS_KEY, 0) | (1 << (int)car));
    }

    public void LoadGameFromCloud()
    {
        LoadGameState();
    }

    /// <summary>
    /// Loads once the next cloud load time is reached (LoadGameState pushes it ahead), and saves
    /// the local state in between.
    /// </summary>
    public void SaveOrLoadToCloud()
    {
        if (DateTime.UtcNow >= PlayerPrefsAdapter.NextCloudLoadTime)
            LoadGameState();
        else
            SaveGameState(FormatState(ReadLocalState()));
    }

    protected override void GameStateLoadedFromCloud(string gameState)
    {
        int[] kept = ParseState(ResolveCloudConflict(gameState, FormatState(ReadLocalState())));
        for (int i = 0; i < STATE_KEYS.Length; i++)
            PlayerPrefs.SetInt(STATE_KEYS[i], kept[i]);
    }

    /// <summary>
    /// The snapshot that has driven further wins; on equal distance the newer one is kept.
    /// </summary>
    protected override string ResolveCloudConflict(string newerSnapshot, string olderSnapshot)
    {
        if (ParseState(olderSnapshot)[DISTANCE_FIELD] > ParseState(newerSnapshot)[DISTANCE_FIELD])
            return olderSnapshot;
        return newerSnapshot;
    }

    int[] ReadLocalState()
    {
        int[] state = new int[STATE_KEYS.Length];
        for (int i = 0; i < STATE_KEYS.Length; i++)
            state[i] = PlayerPrefs.GetInt(STATE_KEYS[i], 0);
        return state;
    }

    static string FormatState(int[] state)
    {
        return string.Join(";", Array.ConvertAll(state, v => v.ToString(CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Throws on a snapshot that is not four ';'-separated integers.
    /// </summary>
    static int[] ParseState(string gameState)
    {
        string[] fields = gameState.Split(';');
        if (fields.Length != STATE_KEYS.Length)
            throw new FormatException("Bad game state: " + gameState);
        return Array.ConvertAll(fields, f => int.Parse(f, CultureInfo.InvariantCulture));
    }
}
