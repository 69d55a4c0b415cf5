namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Internet cafe the PC belongs to, as the API returns it.
    /// </summary>
    public class InternetCafeResult
    {
    }
}
