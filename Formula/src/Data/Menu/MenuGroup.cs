namespace Formula.Data.Menu
{
    /// <summary>
    /// Group a menu belongs to.
    /// </summary>
    public enum MenuGroup
    {
    }
}
