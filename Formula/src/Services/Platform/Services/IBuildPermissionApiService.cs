namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Build permission API.
    /// </summary>
    public interface IBuildPermissionApiService
    {
    }
}
