namespace Formula.Data.GameServices
{
    /// <summary>
    /// Play status of a game as the service reports it.
    /// </summary>
    public class PlayStatusInfo
    {
    }
}
