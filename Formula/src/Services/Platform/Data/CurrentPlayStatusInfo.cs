namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// Current play status of a game.
    /// </summary>
    public class CurrentPlayStatusInfo
    {
        public string AppGroupCode { get; set; }

        public bool IsPlaying { get; set; }
    }
}
