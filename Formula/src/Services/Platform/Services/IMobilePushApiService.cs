namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Mobile push API.
    /// </summary>
    public interface IMobilePushApiService
    {
    }
}
