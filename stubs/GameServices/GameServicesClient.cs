// Stand-in for Game Center / Google Play Games: sign-in, leaderboards, achievements and the cloud saved game.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One client stands for one device. The cloud is shared by every client in the process, so a
/// second client plays a second device saving to the same account.
/// </summary>
public class GameServicesClient
{
    private const string PLAYER_ID = "local-player";

    private static readonly List<GameServicesClient> clients = new List<GameServicesClient>();
    private static string cloudData;
    private static int cloudVersion;

    public event Action<bool> OnAuthenticationChanged;
    public event Action<string> OnSavedGameLoaded;
    public event Action OnSavedGameLoadFailed;
    public event Action<bool> OnGameSaved;
    public event Action<string> OnSavedGameExternallyUpdated;

    // The cloud version this client last loaded or saved.
    private int knownVersion;

    public bool p_IsAuthenticated { get; private set; }

    public string p_PlayerId { get; private set; }

    public GameServicesClient()
    {
        clients.Add(this);
    }

    /// <summary>
    /// Tests call this between runs: empties the cloud and forgets the clients made so far.
    /// </summary>
    public static void ClearCloud()
    {
        cloudData = null;
        cloudVersion = 0;
        clients.Clear();
    }

    public void Login()
    {
        p_IsAuthenticated = true;
        p_PlayerId = PLAYER_ID;
        Debug.Log("GameServices: signed in as " + PLAYER_ID);
        if (OnAuthenticationChanged != null)
            OnAuthenticationChanged(true);
    }

    public void ShowLeaderboards()
    {
        Debug.Log("GameServices: leaderboards shown");
    }

    public void ShowAchievements()
    {
        Debug.Log("GameServices: achievements shown");
    }

    public void StartLoadingSavedGames()
    {
        if (!p_IsAuthenticated || cloudData == null)
        {
            Debug.Log("GameServices: no saved game to load");
            if (OnSavedGameLoadFailed != null)
                OnSavedGameLoadFailed();
            return;
        }

        knownVersion = cloudVersion;
        Debug.Log("GameServices: saved game loaded: " + cloudData);
        if (OnSavedGameLoaded != null)
            OnSavedGameLoaded(cloudData);
    }

    /// <summary>
    /// When another client saved since this one last loaded or saved, the string stored is
    /// resolve(this one's data, the cloud's). Other signed-in
    /// clients are told of the new save.
    /// </summary>
    public void SaveGame(string data, Func<string, string, string> resolve)
    {
        if (!p_IsAuthenticated)
        {
            Debug.Log("GameServices: not signed in, game not saved");
            if (OnGameSaved != null)
                OnGameSaved(false);
            return;
        }

        if (cloudData != null && cloudVersion != knownVersion)
        {
            Debug.Log("GameServices: conflict between '" + data + "' and cloud '" + cloudData + "'");
            data = resolve(data, cloudData);
        }

        cloudData = data;
        cloudVersion++;
        knownVersion = cloudVersion;
        Debug.Log("GameServices: game saved: " + data);

        if (OnGameSaved != null)
            OnGameSaved(true);

        foreach (GameServicesClient other in clients.ToArray())
        {
            if (other != this && other.p_IsAuthenticated && other.OnSavedGameExternallyUpdated != null)
                other.OnSavedGameExternallyUpdated(data);
        }
    }
}
