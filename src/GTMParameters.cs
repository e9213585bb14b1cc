/*
 * Exposes remote configuration values as static properties, and each getter asks the
 * GoogleTagManagerPlugin singleton again on every access, using a literal key string. The three
 * table properties build a new parser object on every access. They turn any exception from its
 * constructor into null, so callers should read once, keep the result and check it for null.
 */
using CarDefinitions;

public class GTMParameters 
{
    /// <summary>
    /// The key is the string literal, not the property name, so renaming a property leaves the
    /// remote value it reads unchanged.
    /// </summary>
    public static int AdTimeAfterGameInstalled { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdTimeAfterGameInstalled", false); } }
    public static int AdTimeBetweenAds { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("AdTimeBetweenAds", false); } }
    public static string LocalNotificationConfig { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetString("LocalNotificationConfig", false); } }
    
    public static float VipRateOnKeyProp { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetFloat("VipRateOnKeyProp", false); } }
    public static bool EnableBannerAds { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("EnableBannerAds", false); } }
    public static float InterstitialAfterStartFrequency { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetFloat("InterstitialAfterStartFrequency", false); } }
    public static bool EnableHouseAds { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("EnableHouseAds", false); } }
    public static bool EnableNotifications { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("EnableNotifications", false); } }
    public static int CheckpointDuration { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetInt("CheckpointDuration", false); } }

    public static float AdmobHeyzapProb { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetFloat("AdmobHeyzapProb", false); } }
    public static bool PreReleaseMode { get { return Singleton<GoogleTagManagerPlugin>.Instance.GetBool("PreReleaseMode", false); } }


    /// <summary>
    /// A malformed number makes Parse throw, and this property then returns null. An empty remote
    /// string only logs, giving an object with no entries.
    /// </summary>
    public static RemoteCarStatsDB CarStatsDB 
    {
        get 
        {
            try 
            {
                return new RemoteCarStatsDB();
            }
            catch
            {
                return null;
            }
        }
    }

    public static RemoteCityStatsDB CityStatsDB 
    {
        get 
        {
            try 
            {
                return new RemoteCityStatsDB();
            }
            catch
            {
                return null;
            }
        }
    }

    public static RemoteDailyGiftFrequencies DailyGiftFrequencies 
    {
        get 
        {
            try 
            {
                // Here an empty remote string gives an object whose GetFrequencies returns null,
                // while bad number text gives null from this property.
                return new RemoteDailyGiftFrequencies();
            }
            catch
            {
                return null;
            }
        }
    }
}
