namespace Formula.Data.Menu
{
    /// <summary>
    /// How a menu is shown.
    /// </summary>
    public enum MenuViewType
    {
    }
}
