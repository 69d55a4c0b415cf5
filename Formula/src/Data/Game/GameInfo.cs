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
        /// Where the game is updated from and installed to.
        /// </summary>
        public UpdateInfo UpdateInfo { get; set; }
    }
}
