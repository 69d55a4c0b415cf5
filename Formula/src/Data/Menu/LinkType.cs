namespace Formula.Data.Menu
{
    /// <summary>
    /// Kind of link a menu item opens.
    /// </summary>
    public enum LinkType
    {
    }
}
