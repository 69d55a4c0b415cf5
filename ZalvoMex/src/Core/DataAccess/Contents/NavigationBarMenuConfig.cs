namespace ZalvoMex.Core.DataAccess.Contents
{
    /// <summary>
    /// Menus of the navigation bar, as the launcher content gives them.
    /// </summary>
    public class NavigationBarMenuConfig
    {
    }
}
