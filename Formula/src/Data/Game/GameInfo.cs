using Formula.Domain;
using Formula.Services.Platform.Data.PurpleConsole.KeySets;
using Formula.Updaters.Data;

namespace Formula.Data.Game
{
    /// <summary>
    /// Data of one game build.
    /// </summary>
    public class GameInfo
    {
        public BuildId BuildId { get; set; }

        public GroupId GroupId { get; set; }

        public string GameId { get; set; }

        public string GameCode { get; set; }

        public string AppGroupCode { get; set; }

        public string AppId { get; set; }

        public string Name { get; set; }

        public GameGroupType GameGroupType { get; set; }

        public PublisherType? PublisherType { get; set; }

        /// <summary>
        /// Whether the build is open to players; a build still in development is not.
        /// </summary>
        public bool IsInService { get; set; }

        /// <summary>
        /// A publisher the launcher cannot run.
        /// </summary>
        public bool IsIncompatible { get; set; }

        public bool SupportsPurpleOn { get; set; }

        /// <summary>
        /// The game's lobby path on the platform's web.
        /// </summary>
        public string LobbyUri { get; set; }

        public Locale Locale { get; set; }

        public GameConfig EmConfigInfo { get; set; } = new GameConfig();

        /// <summary>
        /// The build's tooltip in the launcher's language; null until loaded.
        /// </summary>
        public GameBuildTooltipOperator Tooltip { get; set; }

        /// <summary>
        /// Where the build is updated from and installed to (its TargetDirectory is the game's folder).
        /// </summary>
        public UpdateInfo UpdateInfo { get; set; }
    }
}
