using System;

/// <summary>
/// Session events: raised when a run starts and when it ends.
/// </summary>
public static class GameplayManager
{
    public static Action OnSessionStarted = () => { };
    public static Action OnSessionEnded = () => { };
}
