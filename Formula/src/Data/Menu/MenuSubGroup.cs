namespace Formula.Data.Menu
{
    /// <summary>
    /// Sub group a menu belongs to.
    /// </summary>
    public enum MenuSubGroup
    {
    }
}
