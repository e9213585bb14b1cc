using UnityEngine;

/// <summary>
/// The VIP purchase flag, kept in PlayerPrefs.
/// </summary>
public static class VIP
{
    private const string VIP_ACCOUNT_KEY = "IsVIPAccount";

    public static bool IsVIPAccount
    {
        get { return PlayerPrefs.GetInt(VIP_ACCOUNT_KEY, 0) == 1; }
        set { PlayerPrefs.SetInt(VIP_ACCOUNT_KEY, value ? 1 : 0); }
    }
}
