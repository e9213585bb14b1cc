/*
 * Abstract singleton base that syncs a game-state string with a cloud save through
 * RankingCloudAdapter. Awakened subscribes to the adapter's static events and creates the account
 * checker. Subclasses decide how a loaded state is applied and how two conflicting snapshots
 * merge. Saving and loading run only while the save instance reports authentication. Both a
 * finished load and an external iOS update pass through GameStateLoaded, which drops null or empty
 * strings before calling the subclass.
 */
using System;
using UnityEngine;
using JalvoVio;

public abstract class SaveLoadManager<T> : Singleton<T> where T: MonoBehaviour 
{
    private PlayerAccountChecker playerAccountChecker;
    /// <summary>
    /// Becomes true on the first initialization event, whatever its success flag. Until then,
    /// authentication changes do not trigger a player-ID check.
    /// </summary>
    private bool isCloudInitialized = false;

    protected SaveLoadManager() { }

    protected override void Awakened()
    {
        // Keeps the Singleton base's own awake work before the cloud subscriptions.
        base.Awakened();

        RankingCloudAdapter.OnCloudInterfaceInitialized += OnCloudInterfaceInitialized;
		RankingCloudAdapter.OnAuthenticationChanged += OnAuthenticationChanged;
        RankingCloudAdapter.OnSavedGameSuccessfullyLoaded += OnSavedGameSuccessfullyLoaded;
		RankingCloudAdapter.OnSavedGameLoadFailed += OnSavedGameLoadFailed;
        RankingCloudAdapter.OnSavingGameFinished += OnSavingGameFinished;
        RankingCloudAdapter.OnIOSCloudSaveExternallyUpdated += OnIOSCloudSaveExternallyUpdated;

        playerAccountChecker = new PlayerAccountChecker();
    }

    protected void SaveGameState (string gameStateToSave)
    {
        // Without authentication the state is dropped without saving or logging.
        if (Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.p_IsAuthenticated)
        {
            Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.SaveGame(gameStateToSave, ResolveConflict);
        }
    }

    protected void LoadGameState ()
    {
        if (Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.p_IsAuthenticated)
        {
            // Stores a UTC time 900 seconds (15 minutes) ahead before the load is started.
            PlayerPrefsAdapter.NextCloudLoadTime = System.DateTime.UtcNow.AddSeconds(900);
            Singleton<RankingCloudAdapter>.Instance.p_saveGameInstance.StartLoadingSavedGames();
        }
    }

    private string ResolveConflict(string newerSnapshot, string olderSnapshot)
    {        
        // Passed to SaveGame as the conflict callback; the subclass's merged string is what gets
        // kept.
        return ResolveCloudConflict(newerSnapshot, olderSnapshot);
    }

    private void GameStateLoaded(string gameState)
    {
		if (string.IsNullOrEmpty (gameState) == false) {
			GameStateLoadedFromCloud (gameState);
		}
		else
			DL.LogWarning ("CLOUD: Loaded gamestate is empty or null");
    }

    protected abstract void GameStateLoadedFromCloud(string gameState);

    protected abstract string ResolveCloudConflict(string newerSnapshot, string olderSnapshot);

    private void OnAuthenticationChanged(bool success)
    {
        if (isCloudInitialized && success)
        {
            playerAccountChecker.CheckPlayerID();
        }
    }


    private void OnCloudInterfaceInitialized(bool success)
    {
        isCloudInitialized = true;
        // Checks the player ID on initialization even if success is false.
        playerAccountChecker.CheckPlayerID();
    }

    private void OnSavedGameSuccessfullyLoaded(string gameState)
    {
        DL.Log("Cloud: Game Loaded With success");
        GameStateLoaded(gameState);        
    }

    private void OnSavedGameLoadFailed()
    {
        DL.Log("Cloud: Game Load failed");
    }

    private void OnSavingGameFinished(bool withSuccess)
    {
       DL.Log("Cloud: Game Saved with sucess status " + withSuccess);
    }

    private void OnIOSCloudSaveExternallyUpdated(string gameState)
    {
        DL.Log("Cloud: IOSCloud Externally updated");
        // An external update takes the same path as a normal load, including the empty-string
        // check.
        GameStateLoaded(gameState);
    }
}
