using System;
using UnityEngine;

/// <summary>
/// Keeps the game state (menus or driving) and counts session, app and gameplay time in whole
/// seconds of unscaled time.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public enum GameState
    {
        InMenus,
        Playing
    }

    public GameState CurrentState { get; set; }

    // Unscaled time not counted yet, always below one second after Update.
    private float uncountedTime;

    void OnEnable()
    {
        GameplayManager.OnSessionStarted += OnSessionStarted;
    }

    void OnDisable()
    {
        GameplayManager.OnSessionStarted -= OnSessionStarted;
    }

    void Update()
    {
        uncountedTime += Time.unscaledDeltaTime;

        int seconds = (int)uncountedTime;
        if (seconds > 0)
        {
            uncountedTime -= seconds;

            PlayerPrefsAdapter.SessionTime += seconds;
            PlayerPrefsAdapter.TotalTimeInApp += TimeSpan.FromSeconds(seconds);

            if (CurrentState == GameState.Playing)
            {
                PlayerPrefsAdapter.TotalGameplayTime += TimeSpan.FromSeconds(seconds);
            }
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            GAHelper.Instance.ReportOnceASession();
        }
    }

    public void SetGameState(GameState state)
    {
        CurrentState = state;
    }

    private void OnSessionStarted()
    {
        SetGameState(GameState.Playing);
    }
}
