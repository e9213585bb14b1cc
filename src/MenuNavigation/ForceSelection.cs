using UnityEngine;

namespace MenuNavigation
{
    /// <summary>
    /// Marks a button that TV navigation selects first.
    /// </summary>
    public class ForceSelection : MonoBehaviour
    {
    }
}
