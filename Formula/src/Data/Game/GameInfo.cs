namespace Formula.Data.Game
{
    /// <summary>
    /// Data of one game build.
    /// </summary>
    public class GameInfo
    {
        public string GameId { get; set; }

        public string AppGroupCode { get; set; }
    }
}
