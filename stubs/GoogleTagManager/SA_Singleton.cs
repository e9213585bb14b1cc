// Stand-in for the singleton base class shipped with the Google Tag Manager / analytics plugin (SA_Singleton).
using UnityEngine;

/// <summary>
/// Instance is found or created on first use; derived classes keep their own Awake, so nothing
/// registers there. A destroyed instance compares equal to null and is replaced on the next use.
/// </summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
