// Stand-in for the singleton base class shipped with the Google Tag Manager / analytics plugin (SA_Singleton).
using UnityEngine;

/// <summary>
/// Instance is found or created on first use, by the same lookup as the game's own Singleton;
/// derived classes keep their own Awake, so nothing registers there.
/// </summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance
    {
        get { return Singleton<T>.Instance; }
    }
}
