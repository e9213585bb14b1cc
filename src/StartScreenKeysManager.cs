using UnityEngine;

public class StartScreenKeysManager : MonoBehaviour
{
    /// <summary>
    /// Set when returning to the start screen, so its keys animation may play again.
    /// </summary>
    public static bool isStartKeysAnimAvailable;
}
