/*
 * Passes error and warning messages unchanged to Unity's Debug log, adding nothing to them.
 */
using UnityEngine;

/// <summary>
/// Error reporting shorthand.
/// </summary>
public static class CrimsonError
{
    public static void LogError(string message)
    {
        Debug.LogError(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }
}
