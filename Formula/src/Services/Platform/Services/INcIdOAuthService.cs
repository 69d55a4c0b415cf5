namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// OAuth API of the account.
    /// </summary>
    public interface INcIdOAuthService
    {
    }
}
