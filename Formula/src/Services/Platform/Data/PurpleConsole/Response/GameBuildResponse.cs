namespace Formula.Services.Platform.Data.PurpleConsole.Response
{
    /// <summary>
    /// A build of a game as Purple Console returns it.
    /// </summary>
    public class GameBuildResponse
    {
        public string BuildId { get; set; }

        public string GameId { get; set; }

        public string AppId { get; set; }

        /// <summary>
        /// "Server" for a build the launcher does not install.
        /// </summary>
        public string ContentType { get; set; }

        public string Status { get; set; }
    }
}
