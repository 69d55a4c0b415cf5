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

        public string Publisher { get; set; }

        /// <summary>
        /// Where the game is published; "purple_works" for games in development.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// "dev" while the game is not open to players.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The launcher services the game supports, joined by '#'.
        /// </summary>
        public string Services { get; set; }

        public string Locale { get; set; }

        public GameBuildResponse[] Builds { get; set; }
    }
}
