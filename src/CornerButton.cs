using UnityEngine;

/// <summary>
/// The page corner that turns to the next car; hidden on the last car.
/// </summary>
public class CornerButton : MonoBehaviour
{
    public void Deactivate(bool deactivate)
    {
        gameObject.SetActive(!deactivate);
    }
}
