namespace Formula.Domain
{
    /// <summary>
    /// Kind of account a user signs in with.
    /// </summary>
    public enum AccountType
    {
    }
}
