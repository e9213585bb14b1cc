using UnityEngine;

/// <summary>
/// The parts of a store page that the page turn and the navigation use.
/// </summary>
public class PageAnimationParts : MonoBehaviour
{
    public CornerButton CornerButton;
}
