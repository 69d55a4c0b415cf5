namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Context of a failed platform call.
    /// </summary>
    public class ErrorResultContext
    {
    }
}
