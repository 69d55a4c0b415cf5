namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Console API.
    /// </summary>
    public interface IPurpleConsoleApiService
    {
    }
}
