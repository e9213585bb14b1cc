using UnityEngine;

/// <summary>
/// Notices when another account signs in on this device, and then loads that account's cloud
/// progress.
/// </summary>
public class PlayerAccountChecker
{
    const string LAST_PLAYER_ID_KEY = "CLOUD_LAST_PLAYER_ID";

    public void CheckPlayerID()
    {
        string playerId = Singleton<JalvoVio.RankingCloudAdapter>.Instance.p_saveGameInstance.p_PlayerId;

        // Nothing is known before sign-in.
        if (string.IsNullOrEmpty(playerId))
            return;

        if (PlayerPrefs.HasKey(LAST_PLAYER_ID_KEY) && PlayerPrefs.GetString(LAST_PLAYER_ID_KEY) != playerId)
            Singleton<PrefsDataFacade>.Instance.LoadGameFromCloud();

        PlayerPrefs.SetString(LAST_PLAYER_ID_KEY, playerId);
    }
}
