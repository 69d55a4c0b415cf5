namespace Formula.Data.GameServices
{
    /// <summary>
    /// Play status of a game as the service reports it.
    /// </summary>
    public class PlayStatusInfo
    {
        public string AppGroupCode { get; set; }

        public bool IsPlaying { get; set; }
    }
}
