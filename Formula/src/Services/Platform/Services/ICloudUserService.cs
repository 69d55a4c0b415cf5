namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Cloud user API.
    /// </summary>
    public interface ICloudUserService
    {
    }
}
