namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Purple custom fields of the app configuration.
    /// </summary>
    public class AppConfigPurpleDataResult
    {
    }
}
