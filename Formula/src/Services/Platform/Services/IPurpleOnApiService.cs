namespace Formula.Services.Platform.Services
{
    /// <summary>
    /// Purple On API.
    /// </summary>
    public interface IPurpleOnApiService
    {
    }
}
