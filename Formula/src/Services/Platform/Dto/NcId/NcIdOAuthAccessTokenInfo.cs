namespace Formula.Services.Platform.Dto.NcId
{
    /// <summary>
    /// Access token of the account's OAuth, as the store flow keeps it.
    /// </summary>
    public class NcIdOAuthAccessTokenInfo
    {
    }
}
