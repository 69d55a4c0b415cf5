namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Current play time of a game.
    /// </summary>
    public class CurrentPlayTimeInfo
    {
    }
}
