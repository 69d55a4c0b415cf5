/*
 * Carries what a launch job needs: the arguments and the executable info, exposed as properties,
 * together with the manifest. The mode handed to the base context is always UpdateMode.None.
 */
using ZalvoMex.Models;

namespace ZalvoMex.Services.GameJobs
{
    /// <summary>
    /// Holds the arguments, executable info and manifest needed to launch a game.
    /// </summary>
    public class GameExecuteContext : GameJobContext
    {
        private readonly GameArgumentsInfo _gameArgumentsInfo;
        private readonly GameExeFileInfo _gameExeFileInfo;
        private readonly Formula.Services.Platform.Data.AppConfigPurpleDataResult _manifest;

        public GameExecuteContext(Formula.Data.Game.GameInfo gameInfo, GameArgumentsInfo gameArgumentsInfo, GameExeFileInfo gameExeFileInfo,
            Formula.Services.Platform.Data.AppConfigPurpleDataResult manifest)
            : base(gameInfo, UpdateMode.None)
        {
            _gameArgumentsInfo = gameArgumentsInfo;
            _gameExeFileInfo = gameExeFileInfo;
            _manifest = manifest;
        }

        public GameArgumentsInfo GameArgumentsInfo => _gameArgumentsInfo;

        public GameExeFileInfo GameExeFileInfo => _gameExeFileInfo;
    }
}
