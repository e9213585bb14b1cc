namespace MenuNavigation
{
    /// <summary>
    /// The navigation scope of a store page's buttons.
    /// </summary>
    public class StoreItemScope : NavigationScope
    {
    }
}
