namespace Formula.Data.Menu
{
    /// <summary>
    /// Sub group a menu belongs to.
    /// </summary>
    public enum MenuSubGroup
    {
        /// <summary>
        /// The main menu's groups of INavigationViewContext: my games, contents, Purple works.
        /// </summary>
        None,
        MyGames,
        Contents,
        PurpleWorks,
    }
}
