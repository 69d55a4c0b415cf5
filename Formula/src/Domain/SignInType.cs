namespace Formula.Domain
{
    /// <summary>
    /// Way a user signs in.
    /// </summary>
    public enum SignInType
    {
    }
}
