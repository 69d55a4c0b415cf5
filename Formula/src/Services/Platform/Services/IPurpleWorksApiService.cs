namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple Works API.
    /// </summary>
    public interface IPurpleWorksApiService
    {
    }
}
