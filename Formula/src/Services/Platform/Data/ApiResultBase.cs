namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Base of the results of platform API calls.
    /// </summary>
    public abstract class ApiResultBase
    {
    }
}
