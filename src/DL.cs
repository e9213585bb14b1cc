/*
 * Passes each message unchanged to Unity's Debug.Log or Debug.LogWarning, adding no prefix.
 */
using UnityEngine;

/// <summary>
/// Debug log shorthand.
/// </summary>
public static class DL
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }
}
