using UnityEngine;

namespace MenuNavigation
{
    /// <summary>
    /// A group of buttons that TV remote navigation moves within.
    /// </summary>
    public class NavigationScope : MonoBehaviour
    {
    }
}
