namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Current play time of a game.
    /// </summary>
    public class CurrentPlayTimeInfo
    {
        public string AppGroupCode { get; set; }

        public int PlayMinutes { get; set; }
    }
}
