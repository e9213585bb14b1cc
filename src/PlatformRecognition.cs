/*
 * Reports whether the app is running as the iPhone player.
 */
using UnityEngine;

public static class PlatformRecognition
{
    public static bool IsIOSMobile { get { return Application.platform == RuntimePlatform.IPhonePlayer; } }
}
