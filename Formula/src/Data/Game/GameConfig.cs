namespace Formula.Data.Game
{
    /// <summary>
    /// The local configuration of a game build: whether and where it is installed.
    /// </summary>
    public class GameConfig : IGameConfig
    {
        public string GameId { get; set; }

        public bool IsInstalled { get; set; }

        public string InstallPath { get; set; }

        /// <summary>
        /// The language pack the build takes.
        /// </summary>
        public string LanguagePak { get; set; }
    }
}
