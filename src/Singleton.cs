using UnityEngine;

/// <summary>
/// One shared instance per type: the registered one, else one found in the scene, else a new one
/// on its own GameObject. Subclasses hook into Awake through Awakened.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }

            if (instance == null)
            {
                // AddComponent runs Awake at once, which registers the new component.
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return instance;
        }
    }

    private void Awake()
    {
        instance = this as T;
        Awakened();
    }

    protected virtual void Awakened() { }

    private void OnDestroy()
    {
        // Only the registered instance unregisters, so a destroyed duplicate leaves it in place.
        if (instance == this)
        {
            instance = null;
        }
    }
}
