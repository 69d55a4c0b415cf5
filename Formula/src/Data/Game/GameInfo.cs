using Formula.Updaters.Data;

namespace Formula.Data.Game
{
    /// <summary>
    /// Data of one game build.
    /// </summary>
    public class GameInfo
    {
        public string GameId { get; set; }

        public string AppGroupCode { get; set; }

        /// <summary>
        /// Where the build is updated from and installed to (its TargetDirectory is the game's folder).
        /// </summary>
        public UpdateInfo UpdateInfo { get; set; }
    }
}
