/*
 * True only when Application.platform reports tvOS; every other platform gives false.
 */
using UnityEngine;

public static class TVFilter
{
    public static bool IsRunningOnTV()
    {
        return Application.platform == RuntimePlatform.tvOS;
    }
}
