namespace MenuNavigation
{
    /// <summary>
    /// Keeps which navigation scope has the TV remote's focus.
    /// </summary>
    public class NavigationController : Singleton<NavigationController>
    {
        public NavigationScope ActiveScope { get; private set; }

        public void Activate(NavigationScope scope)
        {
            ActiveScope = scope;
        }
    }
}
