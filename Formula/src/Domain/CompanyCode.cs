namespace Formula.Domain
{
    /// <summary>
    /// Company that issues an account.
    /// </summary>
    public enum CompanyCode
    {
        None,
    }
}
