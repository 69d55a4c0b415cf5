namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Result of a platform call.
    /// </summary>
    public interface IResult
    {
    }
}
