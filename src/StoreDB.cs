using UnityEngine;

/// <summary>
/// The store scene's data object; nothing reads from it.
/// </summary>
public class StoreDB : MonoBehaviour
{
}
