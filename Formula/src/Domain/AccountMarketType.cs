namespace Formula.Domain
{
    /// <summary>
    /// Market an account belongs to.
    /// </summary>
    public enum AccountMarketType
    {
        None,
    }
}
