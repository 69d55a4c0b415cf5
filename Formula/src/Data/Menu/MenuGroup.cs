namespace Formula.Data.Menu
{
    /// <summary>
    /// Group a menu belongs to.
    /// </summary>
    public enum MenuGroup
    {
        /// <summary>
        /// The bars and panels of INavigationViewContext's current menus, and the user's services.
        /// </summary>
        Top,
        Main,
        Game,
        Hide,
        Setting,
        MyService,
    }
}
