namespace Formula.Services.Platform.Data.PurpleConsole.Response
{
    /// <summary>
    /// A game as Purple Console returns it.
    /// </summary>
    public class GameResponse
    {
        public string GameCode { get; set; }

        public string AppGroupCode { get; set; }

        public string Name { get; set; }
    }
}
